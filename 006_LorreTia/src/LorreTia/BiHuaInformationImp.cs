/*
 * Answers stroke lookups from the bihua table. The one-stroke and two-stroke overloads turn the
 * stroke numbers into a leading digit string. Both share one query that collects every character
 * whose stroke sequence starts with that string.
 */
using System.Collections.Generic;
using FenroRa;
using SQLite;

namespace LorreTia
{
    /// <summary>
    /// 笔画信息取自词库的bihua表：str为字，bihua为笔顺，每笔一位数字，0-4依次为一丨丿丶乛
    /// </summary>
    public class BiHuaInformationImp : BiHuaInformation
    {
        public override List<Set<string>> getBiHuaSet(int firstBiHua, int secondBiHua)
        {
            // Strokes 1 and 3 give the prefix "13".
            return getBiHuaSet(firstBiHua.ToString() + secondBiHua);
        }

        public override List<Set<string>> getBiHuaSet(int firstBiHua)
        {
            return getBiHuaSet(firstBiHua.ToString());
        }

        /// <summary>
        /// 笔顺以head开头的字
        /// </summary>
        private static List<Set<string>> getBiHuaSet(string head)
        {
            var set = new Set<string>();
            // The result is always a one-element list holding one set, which is empty when no row
            // matches.
            foreach (var zi in BraraNoConnetionFactory.MainDataBase.Query<BiHuaZi>("select str from bihua where bihua glob ?", head + "*"))
            {
                set.Add(zi.Str);
            }
            return new List<Set<string>> { set };
        }

        private class BiHuaZi
        {
            [Column("str")]
            public string Str { get; set; }
        }
    }
}
