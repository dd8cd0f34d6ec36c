/*
 * Base class for query builders: subclasses supply SQL strings, and shared helpers add a limit
 * clause, escape double quotes and form an exclusive upper bound for prefix queries.
 */
using System.Collections.Generic;

namespace FenroRa
{
    public abstract class SQLCommanderBase
    {
        public abstract List<string> getCommandList();


        public static string getUpString(string content)
        {
            var cc = content.ToCharArray();
            if (cc.Length == 0)
            {
                return content;
            }
            // Raises the last character by one, so "ab" becomes "ac"; an empty string is returned
            // unchanged.
            cc[cc.Length - 1]++;
            return new string(cc);
        }

        public string generateSQLCommond(string command, int limitNum)
        {
            return $"{command} limit {limitNum};";
        }

        internal static string escapeString(string content)
        {
            // Doubles each double quote, so a"b becomes a""b; null stays null.
            return content?.Replace("\"", "\"\"");
        }
    }
}
