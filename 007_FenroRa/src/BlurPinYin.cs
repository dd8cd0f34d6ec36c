/*
 * Keeps the set of enabled fuzzy pinyin pairs, chosen by a rule string of '0' and '1' characters
 * with one position per entry of the fixed pair table. The constructor reads the rule, changeSet
 * toggles one pair and rebuilds the rule with toRule, and the static members isEnabled and HasBlur
 * query a shared instance. That shared instance starts with every pair off and is replaced as a
 * whole by setBlurPinYinPairs.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FenroRa
{
    public class BlurPinYinPair
    {
        private UnitStructure onePinYin, anotherPinYin;

        public BlurPinYinPair()
        {
        }

        public BlurPinYinPair(UnitStructure onePinYin, UnitStructure anotherPinYin)
        {
            this.onePinYin = onePinYin;
            this.anotherPinYin = anotherPinYin;
        }

        /// <summary>
        /// Matches by name against either side and returns the other side. For example, the pair
        /// (ch, c) given c returns ch. It returns null when neither side matches.
        /// </summary>
        public UnitStructure getBlurPinYin(UnitStructure pinyin)
        {
            if (onePinYin.getName().Equals(pinyin.getName()))
                return anotherPinYin;
            if (anotherPinYin.getName().Equals(pinyin.getName()))
                return onePinYin;
            return null;
        }

        public override string ToString()
        {
            return onePinYin.getName() + " = " + anotherPinYin.getName();
        }
    }

    public class BlurPinYins
    {
        /// <summary>
        /// Position i of a rule string selects entry i here, so this order is part of the rule
        /// format. The eleven entries match the eleven characters of the two rule constants.
        /// </summary>
        public static readonly BlurPinYinPair[] BLUR_PIN_YIN_PAIRS = new BlurPinYinPair[]{
            new BlurPinYinPair(PYInformation.ch, PYInformation.c),
            new BlurPinYinPair(PYInformation.sh, PYInformation.s),
            new BlurPinYinPair(PYInformation.zh, PYInformation.z),
            new BlurPinYinPair(PYInformation.n, PYInformation.l),
            new BlurPinYinPair(PYInformation.k, PYInformation.g),
            new BlurPinYinPair(PYInformation.h, PYInformation.f),
            new BlurPinYinPair(PYInformation.ang, PYInformation.an),
            new BlurPinYinPair(PYInformation.eng, PYInformation.en),
            new BlurPinYinPair(PYInformation.ing, PYInformation.in_),
            new BlurPinYinPair(PYInformation.iang, PYInformation.ian),
            new BlurPinYinPair(PYInformation.uang, PYInformation.uan)
		};
        public static string ALL_BLUR_RULE = "11111111111";
        public static string WITHOUT_BLUR_RULE = "00000000000";

        private List<BlurPinYinPair> blurPinYinPairsList = new List<BlurPinYinPair>();

        public BlurPinYins()
        {
        }

        public BlurPinYins(string rule)
        {
            try
            {
                char[] ru = rule.ToCharArray();
                // Characters past the table are ignored, and a shorter rule leaves the remaining
                // pairs off. Any character other than '1' means off, so "101" enables only ch=c
                // and zh=z. A null rule throws and is caught, which leaves the list empty.
                for (int i = 0; i < ru.Length && i < BLUR_PIN_YIN_PAIRS.Length; i++)
                {
                    if (ru[i] == '1')
                        blurPinYinPairsList.Add(BLUR_PIN_YIN_PAIRS[i]);
                }
            }
            catch (Exception)
            {

            }
        }

        /**
         * 改变模糊音的启用状态
         *
         * @param target
         * @return 新的规则
         */

        public string changeSet(BlurPinYinPair target)
        {
            // BlurPinYinPair does not override Equals, so only the very instances held in
            // BLUR_PIN_YIN_PAIRS are found here.
            if (blurPinYinPairsList.Contains(target))
            {
                blurPinYinPairsList.Remove(target);
            }
            else
            {
                blurPinYinPairsList.Add(target);
            }
            return toRule();
        }

        /// <summary>
        /// Always yields one character per table entry in table order, whatever order the pairs
        /// were added in.
        /// </summary>
        private string toRule()
        {
            StringBuilder sb = new StringBuilder();
            foreach (BlurPinYinPair i in BLUR_PIN_YIN_PAIRS)
            {
                if (blurPinYinPairsList.Contains(i))
                    sb.Append("1");
                else
                    sb.Append("0");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Declared after the table and the rule strings, so both are already set when this
        /// instance is built.
        /// </summary>
        private static BlurPinYins PinYins = new BlurPinYins(WITHOUT_BLUR_RULE);

        public static BlurPinYins getBlurPinYinPairs()
        {
            return PinYins;
        }

        public static bool isEnabled(BlurPinYinPair i)
        {
            if (!HasBlur())
                return false;
            return PinYins.getBlurPinYinPairsList().Contains(i);
        }

        /// <summary>
        /// Lists taken earlier from getBlurPinYinPairs still belong to the old instance after this
        /// call.
        /// </summary>
        public static void setBlurPinYinPairs(string rule)
        {
            PinYins = new BlurPinYins(rule);
        }

        public List<BlurPinYinPair> getBlurPinYinPairsList()
        {
            return blurPinYinPairsList;
        }

        public static bool HasBlur()
        {
            return PinYins.getBlurPinYinPairsList().Count != 0;
        }
    }
}
