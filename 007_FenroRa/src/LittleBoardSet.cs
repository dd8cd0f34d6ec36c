/*
 * Holds two 2 by 3 punctuation boards and converts a string grid to and from a single line of
 * text. Cells in a row are joined with a space, and rows are joined with a tab.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace FenroRa
{
	public class LittleBoardSet
	{
        public static string[][] BOARD1 = { new string[] { "“", "！", "：" }, new string[] { "《", "，", "@" } };
        public static string[][] BOARD2 = { new string[] { "；", "？", "”" }, new string[] { "、", "。", "》" } };
        public const String littleSign=" ";
        public const String bigSign="\t";

        public LittleBoardSet()
        {
        }

        /// <summary>
        /// For BOARD1, the result is the first row's three cells separated by spaces, then a tab,
        /// then the second row's three cells in the same form.
        /// </summary>
        public string matrixToString(String[][] contents)
        {
            StringBuilder builder = new StringBuilder();
            foreach (String[] content in contents)
            {
                foreach (String str in content)
                {
                    builder.Append(str);
                    if (content.Last() != str)
                    {
                        builder.Append(littleSign);
                    }
                }
                if (contents.Last() != content)
                {
                    builder.Append(bigSign);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Splits first on the tab and then splits each part on the space. Both signs match
        /// themselves literally as regex patterns. A cell that itself contains a space or tab comes
        /// back as more than one cell.
        /// </summary>
        public String[][] stringToMatrix(String str)
        {
            String[] strs = Regex.Split(str, bigSign);
            String[][] result = new String[strs.Length][];
            for (int i = 0; i < strs.Length; i++)
            {
                result[i] = Regex.Split(strs[i], littleSign);
            }
            return result;
        }
    }
}
