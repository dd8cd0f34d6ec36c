/*
 * Builds one prefix query on table en from the lowercased content and its getUpString bound; for
 * "Ab", it selects strings strictly between "ab" and "ac".
 */
using System.Collections.Generic;

namespace FenroRa
{
    public class EnglishSQLCommander : SQLCommanderBase
    {
        private string content;
        public EnglishSQLCommander(string content)
        {
            this.content = content;
        }
        public override List<string> getCommandList()
        {
            return new List<string> { $"select * from en where str> \"{escapeString(content.ToLower())}\" and str < \"{escapeString(getUpString(content.ToLower()))}\"" };
        }
    }
}
