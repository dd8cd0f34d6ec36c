/*
 * Static label tables for an English letter board: three rows of 10, 9 and 7 entries, each a
 * letter followed by a second character. The ...Up arrays repeat the same positions in capitals.
 */
using System;

namespace FenroRa
{
    public class EnglishBoardInfo
    {
        public static String[] firstLine = { "q1", "w2", "e3", "r4", "t5", "y6", "u7", "i8", "o9", "p0" };

        public static String[] secondLine = { "a@", "s*", "d+", "f-", "g=", "h/", "j#", "k(", "l)" };
        
		public static String[] thirdLine = { "z'", "x;", "c\"", "v?", "b!", "n~", "m…" };

        //------------

		public static String[] firstLineUp = { "Q1", "W2", "E3", "R4", "T5", "Y6", "U7", "I8", "O9", "P0" };

		public static String[] secondLineUp = { "A@", "S*", "D+", "F-", "G=", "H/", "J#", "K(", "L)" };

		public static String[] thirdLineUp = { "Z'", "X;", "C\"", "V?", "B!", "N~", "M…"};
    }
}
