/*
 * Defines one UnitStructure per pinyin initial and final, holding its name, the single character
 * stored in the dictionary's sheng or yun column, and its letters. The group tables ShengMu and
 * YunMu drive the key lookups and the reverse lookup from stored characters. SuitYun and
 * InDependenceYun answer which finals go with an initial and which stand alone. reversal turns
 * stored column strings back into readable pinyin.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FenroRa
{
    /// <summary>
    /// 拼音编码表：每个声母、韵母一个UnitStructure（名字、库中存储字符、字母结构）。
    /// 词库的sheng与yun列每个音节各存一个字符：单字母的声母韵母存自身，多字母的存一个大写字母（或数字），
    /// '0'为零声母，'?'为未知。
    /// </summary>
    public static class PYInformation
    {
        /// <summary>
        /// The letter structure is just the name's characters, so unit("ang", 'G') has the letters
        /// a, n, g.
        /// </summary>
        private static UnitStructure unit(String name, char store)
        {
            return new UnitStructure(name, store, name.ToCharArray());
        }

        //零声母（也代表尚未输入的部分）
        public static readonly UnitStructure empty = new UnitStructure("", '0', new char[0]);

        #region 声母
        /// <summary>
        /// Single-letter initials store their own letter.
        /// </summary>
        public static readonly UnitStructure b = unit("b", 'b');
        public static readonly UnitStructure p = unit("p", 'p');
        public static readonly UnitStructure m = unit("m", 'm');
        public static readonly UnitStructure f = unit("f", 'f');
        public static readonly UnitStructure d = unit("d", 'd');
        public static readonly UnitStructure t = unit("t", 't');
        public static readonly UnitStructure n = unit("n", 'n');
        public static readonly UnitStructure l = unit("l", 'l');
        public static readonly UnitStructure g = unit("g", 'g');
        public static readonly UnitStructure k = unit("k", 'k');
        public static readonly UnitStructure h = unit("h", 'h');
        public static readonly UnitStructure j = unit("j", 'j');
        public static readonly UnitStructure q = unit("q", 'q');
        public static readonly UnitStructure x = unit("x", 'x');
        public static readonly UnitStructure r = unit("r", 'r');
        public static readonly UnitStructure z = unit("z", 'z');
        public static readonly UnitStructure c = unit("c", 'c');
        public static readonly UnitStructure s = unit("s", 's');
        public static readonly UnitStructure y = unit("y", 'y');
        public static readonly UnitStructure w = unit("w", 'w');
        /// <summary>
        /// Stored characters are unique only within one column. zh shares 'Z' with un, ch shares
        /// 'C' with ao, and sh shares 'A' with ai, so a store must be looked up in the table of its
        /// own column.
        /// </summary>
        public static readonly UnitStructure zh = unit("zh", 'Z');
        public static readonly UnitStructure ch = unit("ch", 'C');
        /// <summary>
        /// zh, ch and sh are only in ShengMu[1], which findDoubleShengMu searches.
        /// </summary>
        public static readonly UnitStructure sh = unit("sh", 'A');
        #endregion

        #region 韵母
        /// <summary>
        /// A final one letter long stores that same lowercase letter, so in the yun column a
        /// lowercase store always means a one-letter final.
        /// </summary>
        public static readonly UnitStructure a = unit("a", 'a');
        public static readonly UnitStructure ai = unit("ai", 'A');
        public static readonly UnitStructure an = unit("an", 'B');
        public static readonly UnitStructure ang = unit("ang", 'G');
        public static readonly UnitStructure ao = unit("ao", 'C');
        public static readonly UnitStructure o = unit("o", 'o');
        public static readonly UnitStructure ong = unit("ong", 'D');
        public static readonly UnitStructure ou = unit("ou", 'E');
        public static readonly UnitStructure e = unit("e", 'e');
        public static readonly UnitStructure ei = unit("ei", 'H');
        public static readonly UnitStructure en = unit("en", 'I');
        public static readonly UnitStructure eng = unit("eng", 'K');
        public static readonly UnitStructure er = unit("er", 'F');
        public static readonly UnitStructure i = unit("i", 'i');
        public static readonly UnitStructure ia = unit("ia", 'J');
        public static readonly UnitStructure ian = unit("ian", 'L');
        public static readonly UnitStructure iang = unit("iang", 'M');
        public static readonly UnitStructure iao = unit("iao", 'O');
        public static readonly UnitStructure ie = unit("ie", 'Q');
        /// <summary>
        /// Named in_ in code, but its name and letters are "in", and that is what key and name
        /// lookups compare.
        /// </summary>
        public static readonly UnitStructure in_ = unit("in", 'N');
        public static readonly UnitStructure ing = unit("ing", 'P');
        public static readonly UnitStructure iong = unit("iong", 'R');
        public static readonly UnitStructure iu = unit("iu", 'S');
        public static readonly UnitStructure u = unit("u", 'u');
        public static readonly UnitStructure ua = unit("ua", 'T');
        public static readonly UnitStructure uai = unit("uai", 'U');
        public static readonly UnitStructure uan = unit("uan", 'W');
        public static readonly UnitStructure uang = unit("uang", 'X');
        public static readonly UnitStructure ue = unit("ue", 'Y');
        public static readonly UnitStructure ui = unit("ui", 'V');
        public static readonly UnitStructure un = unit("un", 'Z');
        /// <summary>
        /// The only final in the groups stored as a digit.
        /// </summary>
        public static readonly UnitStructure uo = unit("uo", '1');
        /// <summary>
        /// Sits in a group of its own, so findSingleYunMu also answers for the key 'v'.
        /// </summary>
        public static readonly UnitStructure v = unit("v", 'v');
        #endregion

        /// <summary>
        /// [0]为单字母声母，[1]为zh、ch、sh
        /// </summary>
        public static readonly UnitStructure[][] ShengMu = new UnitStructure[][] {
            new UnitStructure[] { b, p, m, f, d, t, n, l, g, k, h, j, q, x, r, z, c, s, y, w },
            new UnitStructure[] { zh, ch, sh } };

        /// <summary>
        /// 按首字母分组的韵母，每组的[0]为组头（单字母韵母）
        /// </summary>
        public static readonly UnitStructure[][] YunMu = new UnitStructure[][] {
            new UnitStructure[] { a, ai, an, ang, ao },
            new UnitStructure[] { o, ong, ou },
            new UnitStructure[] { e, ei, en, eng, er },
            new UnitStructure[] { i, ia, ian, iang, iao, ie, in_, ing, iong, iu },
            new UnitStructure[] { u, ua, uai, uan, uang, ue, ui, un, uo },
            new UnitStructure[] { v } };

        //可以不带声母单独成音的韵母
        private static readonly UnitStructure[] InDependenceYun = { a, ai, an, ang, ao, o, ou, e, ei, en, eng, er };

        //每个声母可拼的韵母
        private static readonly Dictionary<UnitStructure, string> SuitYun = new Dictionary<UnitStructure, string> {
            { b, "a ai an ang ao ei en eng i ian iao ie in ing o u" },
            { p, "a ai an ang ao ei en eng i ian iao ie in ing o ou u" },
            { m, "a ai an ang ao e ei en eng i ian iao ie in ing iu o ou u" },
            { f, "a an ang ei en eng o ou u" },
            { d, "a ai an ang ao e ei en eng i ia ian iao ie ing iu ong ou u uan ui un uo" },
            { t, "a ai an ang ao e eng i ian iao ie ing ong ou u uan ui un uo" },
            { n, "a ai an ang ao e ei en eng i ian iang iao ie in ing iu ong ou u uan ue uo v" },
            { l, "a ai an ang ao e ei eng i ia ian iang iao ie in ing iu o ong ou u uan ue un uo v" },
            { g, "a ai an ang ao e ei en eng ong ou u ua uai uan uang ui un uo" },
            { k, "a ai an ang ao e ei en eng ong ou u ua uai uan uang ui un uo" },
            { h, "a ai an ang ao e ei en eng ong ou u ua uai uan uang ui un uo" },
            { j, "i ia ian iang iao ie in ing iong iu u uan ue un" },
            { q, "i ia ian iang iao ie in ing iong iu u uan ue un" },
            { x, "i ia ian iang iao ie in ing iong iu u uan ue un" },
            { zh, "a ai an ang ao e ei en eng i ong ou u ua uai uan uang ui un uo" },
            { ch, "a ai an ang ao e en eng i ong ou u ua uai uan uang ui un uo" },
            { sh, "a ai an ang ao e ei en eng i ou u ua uai uan uang ui un uo" },
            { r, "an ang ao e en eng i ong ou u ua uan ui un uo" },
            { z, "a ai an ang ao e ei en eng i ong ou u uan ui un uo" },
            { c, "a ai an ang ao e en eng i ong ou u uan ui un uo" },
            { s, "a ai an ang ao e en eng i ong ou u uan ui un uo" },
            { y, "a an ang ao e i in ing o ong ou u uan ue un" },
            { w, "a ai an ang ei en eng o u" } };

        /// <summary>
        /// 韵母能否与声母相拼；任一方为空（未输入）时视为可以
        /// </summary>
        public static bool isYunSuitSheng(UnitStructure sheng, UnitStructure yun)
        {
            // Null or empty on either side counts as compatible, so a half-typed syllable never
            // rules a final out.
            if (sheng == null || yun == null || sheng.equels(empty) || yun.equels(empty))
            {
                return true;
            }
            string suit;
            // An initial with no entry in SuitYun is never compatible.
            if (!SuitYun.TryGetValue(sheng, out suit))
            {
                return false;
            }
            // The final's name must be one whole word of the list. f with ia is false and j with u
            // is true; "an" does not match inside "ian" because the list is split on spaces.
            return Array.IndexOf(suit.Split(' '), yun.getName()) >= 0;
        }

        /// <summary>
        /// 该存储字符的韵母能否不带声母单独成音（如a、ai、er）
        /// </summary>
        public static bool isInDependenceYun(char yun)
        {
            // Compares stored characters against the finals only, so 'A' is ai here even though sh
            // also stores 'A'.
            foreach (UnitStructure temp in InDependenceYun)
            {
                if (temp.store == yun)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 由按键字母找出完整的韵母，找不到返回null
        /// </summary>
        public static UnitStructure findMaybeYunMu(char[] keys)
        {
            // The keys must spell a whole final: a, n, g gives ang, while a, n, x gives null.
            if (keys == null)
            {
                return null;
            }
            string name = new string(keys);
            foreach (UnitStructure[] group in YunMu)
            {
                foreach (UnitStructure temp in group)
                {
                    // Names are unique across the groups, so the first match is the only one.
                    if (temp.getName().Equals(name))
                    {
                        return temp;
                    }
                }
            }
            // Keys that spell an initial, such as z, h, also give null, since only YunMu is
            // searched.
            return null;
        }

        public static UnitStructure findSingleYunMu(char key)
        {
            foreach (UnitStructure[] group in YunMu)
            {
                // Compares the key with the first letter of each group head, so only a, o, e, i, u
                // and v return a final.
                if (group[0].getName()[0] == key)
                {
                    return group[0];
                }
            }
            // A key that starts no group, such as 'b', gives null.
            return null;
        }

        public static UnitStructure findRightShengMu(char key)
        {
            // Searches only the single-letter row, so 'z' gives z and never zh.
            foreach (UnitStructure temp in ShengMu[0])
            {
                if (temp.getName()[0] == key)
                {
                    return temp;
                }
            }
            return null;
        }

        public static UnitStructure findDoubleShengMu(char[] keys)
        {
            // Needs both letters in order: z, h gives zh, while h, z or a single letter gives
            // null.
            string name = new string(keys);
            foreach (UnitStructure temp in ShengMu[1])
            {
                if (temp.getName().Equals(name))
                {
                    return temp;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first unit in group order whose store matches, or null.
        /// </summary>
        private static UnitStructure findByStore(UnitStructure[][] groups, char store)
        {
            foreach (UnitStructure[] group in groups)
            {
                foreach (UnitStructure temp in group)
                {
                    if (temp.store == store)
                    {
                        return temp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 把库中的声母、韵母存储串还原为拼音，音节间以'隔开，如"nh"、"iC"还原为"ni'hao"；无法还原时返回null
        /// </summary>
        public static String reversal(String shengStores, String yunStores)
        {
            // The two strings must have the same length, one character per syllable, or the result
            // is null.
            if (shengStores == null || yunStores == null || shengStores.Length != yunStores.Length)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder();
            for (int index = 0; index < shengStores.Length; index++)
            {
                // '0' in the initials means no initial; it is checked first because empty is not
                // in ShengMu.
                UnitStructure sheng = shengStores[index] == empty.store ? empty : findByStore(ShengMu, shengStores[index]);
                UnitStructure yun = findByStore(YunMu, yunStores[index]);
                if (sheng == null || yun == null)
                {
                    return null;
                }
                // Each syllable after the first is preceded by an apostrophe.
                if (index > 0)
                {
                    sb.Append('\'');
                }
                // Example: "0A" and "aA" give empty + a and sh + ai, so the result is "a'shai"; an
                // unknown store anywhere returns null.
                sb.Append(sheng.getName()).Append(yun.getName());
            }
            return sb.ToString();
        }
    }
}
