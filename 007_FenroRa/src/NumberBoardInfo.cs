/*
 * Static label grids for the number board: a 3 by 2 symbol grid, and a 4 by 3 keypad with 1 to 9
 * followed by /, 0 and the dot.
 */
using System;

namespace FenroRa
{
    public class NumberBoardInfo
    {
        public static String[][] LeftLittleSymbol = {new String[] { "@", "+" }, new String[] { ":", "-" }, new String[] { "%", "*" } };

        public static String[][] Numbers = {new String[] { "1", "2", "3" }, new String[] { "4", "5", "6" }, new String[] { "7", "8", "9" }, new String[] { "/", "0", "." } };
    }
}
