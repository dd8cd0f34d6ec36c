/*
 * Looks up at most three candidate strings for a sheng/yun fragment, ranked by fre. A one-syllable
 * fragment uses the zi table and a longer one the ci table. Results are cached per concatenated
 * key in zis or cis, including empty lists from failed queries, until clear is called.
 * Single-syllable keys are checked first against a built-in table. addCondition builds the
 * parameterized where clause, treating '?' as a wildcard.
 */
using FenroRa;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BraraNo2Gram
{
    public class LexiconLib
    {
        public const String SELECT_FROM_CI_WHERE = "select distinct * from ci where ";

        public const String SELECT_FROM_ZI_WHERE = "select distinct * from zi where ";
        private static LexiconLib instance;
        public static LexiconLib Instance
        {
            get
            {
                // Created on first access and shared afterwards.
                if (instance == null)
                {
                    instance = new LexiconLib();
                }
                return instance;
            }
        }

        private Dictionary<string, List<string>> cis = new Dictionary<string, List<string>>();
        private Dictionary<string, List<string>> zis = new Dictionary<string, List<string>>();
        /// <summary>
        /// Each entry pairs a two-character key with a single result; FastGet returns the first
        /// match.
        /// </summary>
        private readonly string[][] fastStrings = new string[][] { new string[] { "nK", "能" }, new string[] { "wo", "我" }, new string[] { "ni", "你" },
        new string[]{"nN","您"}, new string[]{"rG","让"}, new string[]{"ne","呢"},
        new string[]{"me","么"},new string[]{"za","咋"},new string[]{"kI","肯"},new string[]{"AH","谁"},
        new string[]{"tP","挺"},new string[]{"le","了"},new string[]{"AV","谁"}
        };

        /// <summary>
        /// Indexed by length: entry n is n question marks, for lengths 0 to 4.
        /// </summary>
        private static String[] AllUnKnow = { "", "?", "??", "???", "????" };
        private LexiconLib()
        {
           
        }

        // 删除所有词库
        public void clear()
        {
            cis.Clear();
            zis.Clear();
        }

        public List<string> getPhrases(string sheng, string yun)
        {
            try
            {

                // Example: sheng "ab" and yun "cd" give the key "abcd".
                String key = sheng + yun;// 拼接key
                if(sheng.Length == 1)
                {
                    if (!zis.ContainsKey(key))
                    {
                        List<string> fastResult = FastGet(key);
                        if (fastResult != null)
                        {
                            zis[key] = fastResult;
                            return fastResult;
                        }
                        StringBuilder sqlBuilder = new StringBuilder(SELECT_FROM_ZI_WHERE);
                        List<object> args = new List<object>();
                        addCondition(sheng, yun, sqlBuilder, args);
                        sqlBuilder.Append(" order by fre desc limit 3 ;");

                        List<Zi> result0 = new List<Zi>();
                        // On failure the connection is reset and the error reported. result0 then
                        // stays empty, so an empty list is cached for this key and the query is
                        // not retried before clear.
                        try
                        {
                            result0 = BraraNoConnetionFactory.MainDataBase.Query<Zi>(sqlBuilder.ToString(), args.ToArray());
                        }
                        catch (Exception e)
                        {
                            // 更改一下数据库的链接方式
                            BraraNoConnetionFactory.MainDataBase.reSet();
                            // 错误报告
                            ErrorReporter.Report(e);
                        }

                        List<string> result = result0.Select(e => e.Str).ToList();
                        zis[key] = result;

                        return result;
                    }
                    return zis[key];
                }
                else
                {
                    if (!cis.ContainsKey(key))
                    {
                        StringBuilder sqlBuilder = new StringBuilder(SELECT_FROM_CI_WHERE);
                        List<object> args = new List<object>();
                        addCondition(sheng, yun, sqlBuilder, args);
                        sqlBuilder.Append(" order by fre desc limit 3;");

                        List<Ci> result0 = new List<Ci>();
                        try
                        {
                            result0 = BraraNoConnetionFactory.MainDataBase.Query<Ci>(sqlBuilder.ToString(), args.ToArray());
                        }
                        catch (Exception e)
                        {
                            // 更改一下数据库的链接方式
                            BraraNoConnetionFactory.MainDataBase.reSet();
                            // 错误报告
                            ErrorReporter.Report(e);
                        }

                        List<string> result = result0.Select(e => e.Str).ToList();
                        cis[key] = result;

                        return result;
                    }
                    return cis[key];
                }
               
            }
            catch(Exception )
            {
               
            }

            return new List<string>();
        }

        private List<string> FastGet(string key)
        {
            // Only keys of one sheng character and one yun character are looked up here.
            if (key.Length > 2)
            {
                return null;
            }
            foreach(string[] keyValue in fastStrings)
            {
                if (keyValue[0].Equals(key))
                {
                    return new List<string>() { keyValue[1] };
                }
            }
            return null;
        }

        private static void addCondition(string sheng, string yun, StringBuilder stringBuilder, List<object> args)
        {
            StringBuilder sb = new StringBuilder();


            // A '?' sheng character becomes '0' when PYInformation.isInDependenceYun accepts the
            // yun character at the same index; other characters are kept.
            for (int i =0; i < sheng.Length; i++)
            {
                if (sheng[i] == '?' && PYInformation.isInDependenceYun(yun[i]))
                {
                    sb.Append('0');
                }


                else
                {
                    sb.Append(sheng[i]);
                }       
            }

            //声母
            sheng = sb.ToString();

            //是否声全匹配
            bool isKnowSheng = isAllUnknow(sheng);

            //是否韵匹配
            bool isKnowyun = isAllUnknow(yun);

            // isAllUnknow is true when the string is only '?', so a clause is added only for a
            // string with some known character. A remaining '?' makes the clause a GLOB, where '?'
            // matches any single character; otherwise it is an equality. Example: if neither yun
            // character is accepted for sheng "??" and yun "ab", sheng stays all '?' and only "yun
            // = ?" with argument "ab" is added.
            if (!isKnowSheng)
            {
                stringBuilder.Append(sheng.Contains("?") ?
                    "sheng glob ? " :
                    "sheng = ? ");
                args.Add(sheng);
            }
            // The two clauses are joined with and only when both are present.
            if (!isKnowyun && !isKnowSheng)
            {
                stringBuilder.Append($" and ");
            }
         

            if (!isKnowyun)
            {
                stringBuilder.Append(yun.Contains("?") ?
                    "yun glob  ? " :
                    "yun = ? ");
                args.Add(yun);
            }
        }

        private static bool isAllUnknow(string str)
        {
            // str.Length must be 0 to 4, the range of AllUnKnow; getPhrases passes fragments of 1
            // to 4 characters.
            return str.Equals(AllUnKnow[str.Length]);
        }
}
}
