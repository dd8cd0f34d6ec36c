/*
 * Builds the association queries for committed text. The text is cut to its last four characters,
 * and getCommandList returns one identical range query per remaining character. Each query is
 * paired by position with the suffix that getParameters gives.
 */
using System.Collections.Generic;
using FenroRa;

namespace LorreTia
{
    /// <summary>
    /// 联想：在词库中找以刚上屏内容的结尾开头、且比它更长的词。
    /// 结尾由长到短（至多4个字）各一条语句，参数由getParameters按语句的序号给出。
    /// </summary>
    public class AssociateSQLCommander : SQLCommanderBase
    {
        private const int MAX_ASSOCIATE_LENGTH = 4;
        private string content;

        public AssociateSQLCommander(string content)
        {
            // Example: "abcdef" keeps "cdef"; text of four characters or fewer is kept whole.
            this.content = content.Length > MAX_ASSOCIATE_LENGTH ? content.Substring(content.Length - MAX_ASSOCIATE_LENGTH) : content;
        }

        public override List<string> getCommandList()
        {
            var result = new List<string>();
            for (var i = 0; i < content.Length; i++)
            {
                result.Add("select * from ci where str > ? and str < ? order by fre desc");
            }
            return result;
        }

        /// <summary>
        /// 第index条语句的参数：以content第index个字起的结尾为前缀
        /// </summary>
        public object[] getParameters(int index)
        {
            // For "cdef", index 0 binds "cdef" and index 3 binds "f"; the condition str > prefix
            // leaves the suffix itself out.
            var prefix = content.Substring(index);
            return new object[] { prefix, getUpString(prefix) };
        }
    }
}
