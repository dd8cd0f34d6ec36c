/*
 * Turns one line of a word-list text into a WordStructure that holds a word and its pinyin. It
 * cleans the line and hands the parse to a single Transformer that is reused for every line. The
 * constructor sets the field separator and the syllable separator, and the index setters choose
 * which field holds the word and which holds the pinyin. Every successful tranform returns that
 * same Transformer object, so its data must be read before the next call.
 */
using System;

namespace FenroRa
{
    public class CikuTranformer : ITranformable
    {
        private Transformer transformer = new Transformer();
        private char[] shouldBeReplace;

        public CikuTranformer(string firstSign, string secondSign)
        {
            transformer.firstSign = firstSign;
            transformer.secondSign = secondSign;
            // Transformer splits with Regex.Split, and a bare "|" pattern matches between every
            // character. The sign is therefore swapped for "'", and each line is rewritten to
            // match.
            if (secondSign.Equals(ILLEGAL_SIGN))
            {
                isNeedToReplaceSign = true;
                transformer.secondSign = DEFAULT_SECOND_SIGN;
            }
        }

        private bool isNeedToReplaceSign;
        private static readonly string ILLEGAL_SIGN = "|";
        private static readonly string DEFAULT_SECOND_SIGN = "'";

        private int successCount = 0, failCount = 0;

        public int getSuccessCount()
        {
            return successCount;
        }

        public int getFailCount()
        {
            return failCount;
        }

        /**
         * @param done 是否交换字音位置
         */

        public void setPYInFront(bool done)
        {
            // With true, the pinyin is field 0 and the word is field 1. With false, the order is
            // the other way round.
            if (!done)
            {
                transformer.pyIndex = 1;
                transformer.wordIndex = 0;
            }
            else
            {
                transformer.pyIndex = 0;
                transformer.wordIndex = 1;
            }
        }

        /**
         * 设置文字与字音的位置
         *
         * @param wordIndex 文字的序数
         * @param pyIndex   字音的序数
         */

        public void setIndex(int wordIndex, int pyIndex)
        {
            transformer.wordIndex = wordIndex;
            transformer.pyIndex = pyIndex;
        }

        /**
         * @param replaced 要被替换的字符 每个字符用空格隔开
         */

        public void shoulbeReplace(String replaced)
        {
            // Every character of the string becomes a target, and spaces in it simply map to
            // themselves.
            shouldBeReplace = replaced.ToCharArray();
        }

        public WordStructure tranform(string line)
        {
            // Tabs become spaces before Trim, unless a separator is itself a tab.
            if (!transformer.firstSign.Equals("\t") && !transformer.secondSign.Equals("\t"))
                line = line.Replace('\t', ' ');
            line = line.Trim();
            if (line.Length == 0)
            {
                return null;
            }
            if (isNeedToReplaceSign)
            {
                line = line.Replace(ILLEGAL_SIGN, DEFAULT_SECOND_SIGN);
            }
            if (shouldBeReplace != null)
            {
                foreach (char cc in shouldBeReplace)
                {
                    line = line.Replace(cc, ' ');
                }
            }
            transformer.invoke(line);
            // Returns null both for blank lines and for lines that fail to parse.
            if (transformer.isCanNotTransform())
            {
                return null;
            }
            return transformer;
        }
    }
}
