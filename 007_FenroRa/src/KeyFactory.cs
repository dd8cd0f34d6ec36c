/*
 * Builds the shared key objects for an initial/final keyboard and arranges them into grids. Each
 * key is made once in a static field by a factory method that checks the letter and picks its type
 * code. On every read, the grid properties arrange these same objects and stamp a second-key
 * family onto each one, taken from SetSecondKeyTypeMatrix by row and column. Because the keys are
 * shared, reading any grid changes the family that every holder of that key sees. The left and
 * right grids use column offsets so that each key gets the same family it has in the full grid.
 */
using System;
using System.Linq;

namespace FenroRa
{
    public class KeyFactory
	{
        /// <summary>
        /// Instance can be replaced, but the static key fields below are built when the type
        /// initializes. Replacing it later does not rebuild those keys.
        /// </summary>
        public static KeyFactory Instance
        {
            get
            {
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Must stay above W and the other key fields. Static initializers run in textual order,
        /// and those fields call through Instance, which would still be null if this line came
        /// later.
        /// </summary>
        private static KeyFactory instance = new KeyFactory();

        /// <summary>
        /// This changes the shared key objects in place. Each cell's family comes from the same row
        /// and column (moved right by `column`) of SetSecondKeyTypeMatrix. An overriding grid must
        /// therefore hold KeyInfoImp keys in at most 4 rows of 7 columns.
        /// </summary>
        private static IKeyInfo[][] setSecondKeyType(IKeyInfo[][] matrix, int column = 0)
        {
            // A key placed twice in one grid keeps the family of its last position, because each
            // call overwrites a field on the same object.
            for (int i = 0; i < matrix.Length; i++)
            {
                for (int j = 0; j < matrix[i].Length; j++)
                {
                    SetSecondKeyTypeMatrix[i][j + column]((KeyInfoImp)matrix[i][j]);
                }
            }
            return matrix;
        }
        public IKeyInfo[][] KeyMatrix
        {
            get
            {
                // Each read builds a new array but fills it with the same static keys and then
                // stamps their families. For example, W sits at [0][0], which maps to ForI, so
                // W.getSecondKeyType() returns 'i'.
                return setSecondKeyType(getKeyMatrix());
            }
        }

		/// <summary>
		/// Four rows of seven keys; Empty0 and Empty1 pad the two ends of the last row.
		/// </summary>
		protected virtual IKeyInfo[][] getKeyMatrix()
		{
            return new IKeyInfo[][] { new IKeyInfo[] { W, Z, U, I, V, C, S }, new IKeyInfo[] { Q,Y,A,O,E,R,P }, new IKeyInfo[] { J,F,G,H,D,K,L }, new IKeyInfo[] { Empty0, T, X, B, N, M, Empty1 } };
		}

        //最简：最简分左右两部分，右边的S键等，可以放到LeftKEey的那一块去，左侧改变，右侧也跟着变化，靠右固定
        //小键盘，需要一个大头键盘，并建立简易的数字库
        public IKeyInfo[][] KeyMatrixLeft
        {
            get
            {
                // The left grid uses only columns 0 to 3 of the family table, so its keys get that
                // column's family, the same one the full and the right grids give them.
                return setSecondKeyType(getKeyMatrixLeft());
            }
        }

        protected virtual IKeyInfo[][] getKeyMatrixLeft()
        {
            return new IKeyInfo[][] { new IKeyInfo[] { W, Z, U, I}, new IKeyInfo[] { Q, Y, A, O }, new IKeyInfo[] { J, F, G, H}, new IKeyInfo[] { Empty0, T, X, B}};
        }

        public IKeyInfo[][] KeyMatrixRight
        {
            get
            {
                // I, O, H and B sit in column 0 here but in column 3 of the full grid, so the
                // families are taken from column 3 on and stay the ones the full grid gives them.
                return setSecondKeyType(getKeyMatrixRight(), 3);
            }
        }
        protected virtual IKeyInfo[][] getKeyMatrixRight()
        {
            return new IKeyInfo[][] {  new IKeyInfo[] { I, V, C, S }, new IKeyInfo[] { O, E, R, P }, new IKeyInfo[] { H, D, K, L }, new IKeyInfo[] { B, N, M, Empty1 } };
        }
        #region 定制键盘的方法
        /// <summary>
        /// z, c or s get 声母_主滑动触发为自身 (2001). Any other letter falls through to getSheng_1line,
        /// which gives 声母_不主动滑动触发 (2002). The two methods call each other only across that branch,
        /// so neither recurses more than once.
        /// </summary>
        public IKeyInfo getZCS(String info)
		{
            return isZCS(info) ? new KeyInfoImp { keyType = IKeyInfo.声母_主滑动触发为自身, keyInfo = info } : getSheng_1line(info);
		}

        /// <summary>
        /// string.Contains tests for a substring. A single letter z, c or s matches, and so would a
        /// run such as "zc".
        /// </summary>
        private static bool isZCS(string info)
        {
            return "zcs".Contains(info);
        }

        public IKeyInfo getSheng_1line(String info)
        {

            return isZCS(info)?getZCS(info) : new KeyInfoImp { keyType = IKeyInfo.声母_不主动滑动触发, keyInfo = info };
        }

        /// <summary>
        /// Second-row initials get type 2003 after passing chekInfo.
        /// </summary>
        public IKeyInfo getSheng_2line(String info)
        {
            chekInfo(info);
            return new KeyInfoImp { keyType = IKeyInfo.声母_不主动滑动触发_被声母滑动触发为h, keyInfo = info };
        }


        /// <summary>
        /// Shared guard for rows two to four. It throws KeyGenerateException for z, c or s, which
        /// are allowed only on the first row, and for any final, which may not sit in the initials
        /// area.
        /// </summary>
        private static void chekInfo(string info)
        {
            if (isZCS(info)) throw new KeyGenerateException("不可将z、c、s键放置在第一行之下的位置");
            if (isYun(info)) throw new KeyGenerateException("不可将韵母放置在声母区");
        }

        private static bool isYun(string info)
        {
            // The finals here are v, u, i, o, a and e. Like isZCS, this is a substring test.
            return "vuioae".Contains(info);
        }

        /// <summary>
        /// Only r is accepted as the i-combined key, which gets type 2101.
        /// </summary>
        public IKeyInfo getSheng_Combine_i(String info)
        {
            if (!info.Equals("r")) throw new KeyGenerateException("i混合键仅可与r混合");

            return new KeyInfoImp { keyType = IKeyInfo.声母_主滑动触发为i_被声母滑动触发为h, keyInfo = info };
        }

        /// <summary>
        /// Any letter that is not a final is accepted for the u-combined key, which gets type 2102.
        /// </summary>
        public IKeyInfo getSheng_Combine_u(String info)
        {
            if (isYun(info)) throw new KeyGenerateException("u混合键不可与韵母混合");

            return new KeyInfoImp { keyType = IKeyInfo.声母_主滑动触发为u_被声母滑动触发为h, keyInfo = info };
        }

        /// <summary>
        /// Third-row initials get type 2004, and fourth-row initials (getSheng_4line) get 2005.
        /// Both go through the same chekInfo guard.
        /// </summary>
        public IKeyInfo getSheng_3line(String info)
        {
            chekInfo(info);
            return new KeyInfoImp { keyType = IKeyInfo.声母_不主动滑动触发_被韵母滑动触发为n, keyInfo = info };
        }

        public IKeyInfo getSheng_4line(String info)
        {
            chekInfo(info);
            return new KeyInfoImp { keyType = IKeyInfo.声母_不主动滑动触发_被韵母滑动触发为g, keyInfo = info };
        }

        /// <summary>
        /// Accepts finals only. First-row finals get type 1000, and second-row finals
        /// (getYun_2line) get 1001.
        /// </summary>
        public IKeyInfo getYun_1line(String info)
        {
            if (!isYun(info)) throw new KeyGenerateException("不可将声母放置在韵母区");
            return new KeyInfoImp { keyType = IKeyInfo.韵母_主滑动触发为自身, keyInfo = info };
        }

        public IKeyInfo getYun_2line(String info)
        {
            if (!isYun(info)) throw new KeyGenerateException("不可将声母放置在韵母区");
            return new KeyInfoImp { keyType = IKeyInfo.韵母_主滑动触发为自身_被韵母滑动触发为自身_被声母滑动触发为h, keyInfo = info };
        }

        /// <summary>
        /// These keys are built when the type initializes. A letter that one of these factory
        /// methods rejects throws KeyGenerateException there, and the whole type then fails to
        /// initialize on first use.
        /// </summary>
        public static IKeyInfo W = Instance.getSheng_1line("w");
        public static IKeyInfo Z = Instance.getZCS("z");
        public static IKeyInfo U = Instance.getYun_1line("u");
        public static IKeyInfo I = Instance.getYun_1line("i");
        public static IKeyInfo V = Instance.getYun_1line("v");//代表“ü”  代表“ü”  
        public static IKeyInfo C = Instance.getZCS("c");
        public static IKeyInfo S = Instance.getZCS("s");

        public static IKeyInfo Q = Instance.getSheng_2line("q");
        public static IKeyInfo Y = Instance.getSheng_Combine_u("y");
        public static IKeyInfo A = Instance.getYun_2line("a");
        public static IKeyInfo O = Instance.getYun_2line("o"); //代表“ou”
        public static IKeyInfo E = Instance.getYun_2line("e"); //代表“ei” 
        public static IKeyInfo R = Instance.getSheng_Combine_i("r");
        public static IKeyInfo P = Instance.getSheng_2line("p"); //代表“pi”

        public static IKeyInfo J = Instance.getSheng_3line("j");
        public static IKeyInfo F = Instance.getSheng_3line("f"); //代表“fu”
        public static IKeyInfo G = Instance.getSheng_3line("g");
        public static IKeyInfo H = Instance.getSheng_3line("h");
        public static IKeyInfo D = Instance.getSheng_3line("d");
        public static IKeyInfo K = Instance.getSheng_3line("k"); //代表“ke”
        public static IKeyInfo L = Instance.getSheng_3line("l"); //代表“ld”
        public static IKeyInfo T = Instance.getSheng_4line("t");
        public static IKeyInfo X = Instance.getSheng_4line("x");
        public static IKeyInfo B = Instance.getSheng_4line("b");
        public static IKeyInfo N = Instance.getSheng_4line("n");
        public static IKeyInfo M = Instance.getSheng_4line("m");

        /// <summary>
        /// Each call returns a new blank key with the same type, 2005, that Empty0 and Empty1 have.
        /// </summary>
        public IKeyInfo getEmpty(String info)
        {
            return new KeyInfoImp { keyInfo = "", keyType = IKeyInfo.声母_不主动滑动触发_被韵母滑动触发为g };
        }
        #endregion

        /// <summary>
        /// Empty0 and Empty1 are separate objects because the family is stored on the key itself.
        /// Empty0 at [3][0] gets 'u' and Empty1 at [3][6] gets 'i'. A single shared blank key would
        /// keep only the last family written to it.
        /// </summary>
        public static IKeyInfo Empty0 = new KeyInfoImp { keyInfo = "", keyType = IKeyInfo.声母_不主动滑动触发_被韵母滑动触发为g };
        public static IKeyInfo Empty1 = new KeyInfoImp { keyInfo = "", keyType = IKeyInfo.声母_不主动滑动触发_被韵母滑动触发为g };

        #region 二级菜单类型识别
        /// <summary>
        /// Each of these setters writes one family char onto the key and returns the key, which
        /// fits the Func&lt;KeyInfoImp, IKeyInfo&gt; shape the table needs. The chars equal the
        /// IKeyInfo family constants, and setSecondKeyTypeForNone writes 无键族 '0'.
        /// </summary>
        internal static IKeyInfo setSecondKeyTypeForI(KeyInfoImp info)
        {
            info.secondeKeyType = 'i';
            return info;
        }

        internal static IKeyInfo setSecondKeyTypeForU(KeyInfoImp info)
        {
            info.secondeKeyType = 'u';
            return info;
        }

        internal static IKeyInfo setSecondKeyTypeForA(KeyInfoImp info)
        {
            info.secondeKeyType = 'a';
            return info;
        }

        internal static IKeyInfo setSecondKeyTypeForO(KeyInfoImp info)
        {
            info.secondeKeyType = 'o';
            return info;
        }

        internal static IKeyInfo setSecondKeyTypeForE(KeyInfoImp info)
        {
            info.secondeKeyType = 'e';
            return info;
        }
        
        internal static IKeyInfo setSecondKeyTypeForNone(KeyInfoImp info)
        {
            info.secondeKeyType = '0';
            return info;
        }
        
        /// <summary>
        /// These delegates must be declared above SetSecondKeyTypeMatrix. Static initializers run
        /// from top to bottom, and if these came later the table would be filled with nulls.
        /// </summary>
        private static readonly Func<KeyInfoImp, IKeyInfo> ForI = setSecondKeyTypeForI;
        private static readonly Func<KeyInfoImp, IKeyInfo> ForA = setSecondKeyTypeForA;
        private static readonly Func<KeyInfoImp, IKeyInfo> ForO = setSecondKeyTypeForO;
        private static readonly Func<KeyInfoImp, IKeyInfo> ForE = setSecondKeyTypeForE;
        private static readonly Func<KeyInfoImp, IKeyInfo> ForU = setSecondKeyTypeForU;
        private static readonly Func<KeyInfoImp, IKeyInfo> ForN = setSecondKeyTypeForNone;
        /// <summary>
        /// The family for each grid cell, 4 rows by 7 columns. Rows 0 and 1 read I, U, A, O, E, I,
        /// U from left to right, and rows 2 and 3 read U, I, E, O, A, U, I.
        /// </summary>
        private static Func<KeyInfoImp,IKeyInfo>[][] SetSecondKeyTypeMatrix =new Func<KeyInfoImp, IKeyInfo>[][]{ new Func<KeyInfoImp, IKeyInfo>[]{ ForI,ForU,ForA,ForO,ForE,ForI,ForU }, new Func<KeyInfoImp,IKeyInfo>[]{ ForI,ForU,ForA,ForO,ForE,ForI,ForU }, new Func<KeyInfoImp, IKeyInfo>[]{ ForU,ForI,ForE,ForO, ForA, ForU, ForI }, new Func<KeyInfoImp, IKeyInfo>[]{ ForU,ForI,ForE,ForO,ForA,ForU,ForI} };
        #endregion

    }
}
