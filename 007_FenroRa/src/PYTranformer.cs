/*
 * Splits each typed syllable into an initial and a final by looking both up in the PYInformation
 * tables. It then concatenates their store values into two parallel strings. If any syllable fails
 * to match, the whole conversion returns null. The two builders are fields that are cleared and
 * reused on every tranformPYs call.
 */
using System;
using System.Text;
namespace FenroRa
{
    /**
     * 用来转化用户输入的/long/这样的拼音（因为正常的拼音如zhang有从属关系z+hang 但是用户输入的并没提出这样的结构）
     */
    public class PYTranformer
    {
        private StringBuilder shengBuilder = new StringBuilder();
        private StringBuilder yunBuilder = new StringBuilder();

        /**
         * @param Substring
         * @return 分别是sheng与yun
         */
        private static UnitStructure[] tranformPY(string Substring)
        {
            UnitStructure[] p = new UnitStructure[2];
            // A one-letter syllable is checked only against the first entry of each final group,
            // with the empty unit as its initial.
            if (Substring.Length == 1)
            {
                return getSinglePY(Substring);
            }
            // "zhang" takes "zh" from ShengMu[1] and "ang" as the final. "li" takes "l" from
            // ShengMu[0] and "i" as the final. "ang" has no one-letter initial at 'a', so the
            // whole syllable becomes the final with the empty initial.
            if (Substring.Substring(1, 1).Equals("h"))
            {
                UnitStructure temp = getXhShengMuPY(Substring.Substring(0, 2));
                if (temp == null) return null;
                p[0] = temp;
                UnitStructure tempYun = getYunPY(Substring.Substring(
                        2, Substring.Length - 2));
                if (tempYun == null) return null;
                p[1] = tempYun;
            }
            else
            {
                UnitStructure temp1 = getSingleShengPY(Substring.Substring(0, 1));
                if (temp1 == null)
                {
                    p[0] = PYInformation.empty;
                    UnitStructure tempYun1 = getOnlyYunPY(Substring);
                    if (tempYun1 == null) return null;
                    p[1] = tempYun1;
                }
                else
                {
                    p[0] = temp1;
                    UnitStructure tempYun = getYunPY(Substring.Substring(
                            1, Substring.Length - 1));
                    if (tempYun == null) return null;
                    p[1] = tempYun;
                }
            }
            return p;
        }

        private static UnitStructure getOnlyYunPY(string Substring)
        {
            foreach (UnitStructure[] temys in PYInformation.YunMu)
            {
                foreach (UnitStructure ty in temys)
                {
                    if (Substring.Equals(ty.getName()))
                    {
                        return ty;
                    }
                }
            }
            return null;
        }

        private static UnitStructure getSingleShengPY(string shString)
        {
            foreach (UnitStructure i in PYInformation.ShengMu[0])
            {
                if (shString.Equals(i.getName()))
                {
                    return i;
                }
            }
            return null;
        }

        private static UnitStructure getYunPY(string yunString)
        {
            foreach (UnitStructure[] temys in PYInformation.YunMu)
            {
                foreach (UnitStructure ty in temys)
                {
                    if (yunString.Equals(ty.getName()))
                    {
                        return ty;
                    }
                }
            }
            return null;
        }

        private static UnitStructure getXhShengMuPY(string shString)
        {
            foreach (UnitStructure str in PYInformation.ShengMu[1])
            {
                if (shString.Equals(str.getName()))
                {
                    return str;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a new pair made of the empty initial and the matching final, or null when none
        /// matches.
        /// </summary>
        private static UnitStructure[] getSinglePY(string Substring)
        {
            foreach (UnitStructure[] temys in PYInformation.YunMu)
            {
                if (Substring.Equals(temys[0].getName()))
                {
                    return new UnitStructure[]{PYInformation.empty, temys[0]};
                }
            }
            return null;
        }

        /**
         * @param pys
         * @return 求和了的
         */
        public string[] tranformPYs(string[] pys)
        {
            // Cleared first because the builders keep their content from the previous call.
            shengBuilder.Length = 0;
            yunBuilder.Length = 0;

            foreach (string i in pys)
            {
                UnitStructure[] ty = tranformPY(i);
                // One bad syllable ends the call with null, and the builders keep the partial text
                // until the next call. For ["zhang","san"], the result is store(zh)+store(s) and
                // store(ang)+store(an).
                if (ty == null) return null;
                shengBuilder.Append(ty[0].getStore());
                yunBuilder.Append(ty[1].getStore());
            }
            return new string[]{shengBuilder.ToString(), yunBuilder.ToString()};
        }
    }
}
