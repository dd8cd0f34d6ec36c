/*
 * Builds a 4 by 7 key layout from text and turns it back into text. StringToMatrix splits four
 * lines on "、", checks each key and creates its IKeyInfo through the factory function that
 * FuncMatrix fixes for that row and column. The text therefore chooses only the letters, while the
 * position chooses each key's role. The resulting matrix is handed out whole or as overlapping
 * left and right halves.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace FenroRa
{
    public class CostumKeyFactory : KeyFactory
    {
        private IKeyInfo[][] matrix;

        public CostumKeyFactory(string bj)
        {
            matrix = StringToMatrix(bj);

        }

        /// <summary>
        /// Each delegate binds a method of the static Instance once. These fields must stay above
        /// FuncMatrix, because static fields initialize in text order and FuncMatrix would
        /// otherwise capture null delegates.
        /// </summary>
        public static Func<string, IKeyInfo> Sheng_1line_Func = Instance.getSheng_1line;
        public static Func<string, IKeyInfo> Sheng_2line_Func = Instance.getSheng_2line;
        public static Func<string, IKeyInfo> Sheng_3line_Func = Instance.getSheng_3line;
        public static Func<string, IKeyInfo> Sheng_4line_Func = Instance.getSheng_4line;
        public static Func<string, IKeyInfo> ZCS_Func = Instance.getZCS;
        public static Func<string, IKeyInfo> Yun_1line_Func = Instance.getYun_1line;
        public static Func<string, IKeyInfo> Yun_2line_Func = Instance.getYun_2line;
        public static Func<string, IKeyInfo> Sheng_Combine_u_Func = Instance.getSheng_Combine_u;
        public static Func<string, IKeyInfo> Sheng_Combine_i_Func = Instance.getSheng_Combine_i;

        /// <summary>
        /// The position-to-role table, with 7 columns in each of its 4 rows; the two bottom-row
        /// corners use getEmpty.
        /// </summary>
        static Func<string, IKeyInfo>[][] FuncMatrix = new Func<string, IKeyInfo>[][]
        {
            new Func<string, IKeyInfo>[]{Sheng_1line_Func, ZCS_Func, Yun_1line_Func, Yun_1line_Func, Yun_1line_Func, ZCS_Func, ZCS_Func },
            new Func<string, IKeyInfo>[]{Sheng_2line_Func, Sheng_Combine_u_Func, Yun_2line_Func, Yun_2line_Func, Yun_2line_Func, Sheng_Combine_i_Func, Sheng_2line_Func },
            new Func<string, IKeyInfo>[]{Sheng_3line_Func, Sheng_3line_Func, Sheng_3line_Func, Sheng_3line_Func, Sheng_3line_Func, Sheng_3line_Func, Sheng_3line_Func },
            new Func<string, IKeyInfo>[]{Instance.getEmpty, Sheng_4line_Func, Sheng_4line_Func, Sheng_4line_Func, Sheng_4line_Func, Sheng_4line_Func,Instance.getEmpty},
        };

        public static IKeyInfo[][] StringToMatrix(string bj)
        {

            IKeyInfo[][] matrix = new IKeyInfo[FuncMatrix.Length][];

            Set<string> history = new Set<string>();

            // Only the first four lines are read, so any text after them, such as the notes
            // written by MatrixToString, is ignored; the TrimEnd below strips the carriage return
            // left by CRLF line ends.
            var lines = bj.Split('\n');

            for (int i = 0; i < 4; i++)
            {
                matrix[i] = new IKeyInfo[FuncMatrix[i].Length];
                //处理每一行
                String[] keys = Regex.Split(lines[i].TrimEnd('\r'), "、");

                // A row that does not split into exactly as many keys as FuncMatrix has columns is
                // rejected.
                if (keys.Length != FuncMatrix[i].Length)
                {
                    throw new KeyGenerateException(string.Format("第{0}行的键位数量过多。", i + 1));
                }
                for (int j = 0; j < keys.Length; j++)
                {
                    String lowerChar = keys[j];
                    // Multi-character keys are accepted only as "[]", which skips the duplicate
                    // and letter checks and goes straight to that position's factory function.
                    if (lowerChar.Length > 1 && !lowerChar.Equals("[]"))
                    {
                        throw new KeyGenerateException(string.Format("第{0}行第{1}列键位的字母过多。", i + 1, j + 1));
                    }
                    if (lowerChar.Length > 1 && lowerChar.Equals("[]"))
                    {
                        matrix[i][j] =  FuncMatrix[i][j](lowerChar);
                      
                    }
                    else
                    {
                        // history holds every single letter accepted so far across all rows, so
                        // each letter may appear once in the whole layout; for example, "a" in row
                        // 1 and again in row 3 fails at row 3.
                        if (history.Contains(lowerChar))
                        {
                            throw new KeyGenerateException(string.Format("第{0}行第{1}列键位与前面的键位重复。", i + 1, j + 1));
                        }
                        // Only lowercase ASCII letters from a to z pass this check.
                        if ((lowerChar[0] < 'a') || (lowerChar[0] > 'z'))
                        {
                            throw new KeyGenerateException(string.Format("第{0}行第{1}列键位值不为小写的英文字母。", i + 1, j + 1));
                        }
                        if (lowerChar.Length == 1)
                        {
                            history.Add(lowerChar);
                        }
                        matrix[i][j] =  FuncMatrix[i][j](lowerChar);
                    }
                }
            }


            return matrix;
        }

        /// <summary>
        /// The output round-trips through StringToMatrix: its first four lines are the layout,
        /// followed by a blank line and guidance notes that the parser does not read.
        /// </summary>
        public static String MatrixToString(IKeyInfo[][] matrix)
        {

            StringBuilder s = MatrixToString0(matrix);

            s.AppendLine();
            s.AppendLine("注意：该文件前四行即为布局文件的内容，剩余的部分将被忽略，不影响布局文件的读取，作者如需备注信息，可写于此处；");
            s.AppendLine("注意：布局文件仅能改变键位的键值，并不能用于改变键位的功能分区，了解岁寒输入法键盘的功能分区请参见以下链接：https://docs.example/p/keyboard-layout");
            s.AppendLine("请遵守以下规则对布局进行修改，如违反，布局文件将无法通过验证：");
            s.AppendLine("1.保持4行7列的格式；");
            s.AppendLine("2.每一个键位值仅接收一个小写的英文字母或[]，[]表示为空，且仅限于左下角和右下角两个键位使用；");
            s.AppendLine("3.除空键值外，其他键值不得重复；");
            s.AppendLine("4.不可将z、c、s键放置在第一行之下的位置；");
            s.AppendLine("5.不可将韵母放置在声母区，反之亦然；");
            s.AppendLine("6.i混合键仅可与r混合；");
            s.AppendLine("7.u混合键不可与韵母混合；");
            return s.ToString();
        }

        /// <summary>
        /// Rows are joined with \n and keys with "、". A key whose getKeyInfo is empty is written as
        /// "[]", so the parser can read it back.
        /// </summary>
        private static StringBuilder MatrixToString0(IKeyInfo[][] matrix)
        {
            StringBuilder s = new StringBuilder();
            foreach (IKeyInfo[] ls in matrix)
            {
                if (s.Length > 0)
                {
                    s.Append('\n');
                }
                StringBuilder line = new StringBuilder();
                foreach (var c in ls)
                {
                    if (line.Length > 0)
                    {
                        line.Append("、");
                    }
                    string v = c.getKeyInfo();
                    if (v.Length == 0)
                    {
                        v = "[]";
                    }
                    line.Append(v);
                }
                s.Append(line);
            }
            return s;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so a change made by a caller is seen by
        /// later calls.
        /// </summary>
        protected override IKeyInfo[][] getKeyMatrix()
        {
            return matrix;
        }

        /// <summary>
        /// Each row keeps its first Length / 2 + 1 keys; for a 7-key row that is columns 0 to 3, so
        /// the middle column also appears in the right half.
        /// </summary>
        protected override IKeyInfo[][] getKeyMatrixLeft()
        {
            IKeyInfo[][] left = new IKeyInfo[matrix.Length][];

            for (int i = 0; i < matrix.Length; i++)
            {
                left[i] = new IKeyInfo[matrix[i].Length / 2 + 1];
                for (int j = 0; j < left[i].Length; j++)
                {
                    left[i][j] = matrix[i][j];
                }
            }

            return left;
        }

        /// <summary>
        /// Takes the last Length / 2 + 1 keys; for 7 keys, xj = 7 - 4 = 3, so columns 3 to 6 are
        /// copied to positions 0 to 3, sharing column 3 with the left half.
        /// </summary>
        protected override IKeyInfo[][] getKeyMatrixRight()
        {
            IKeyInfo[][] right = new IKeyInfo[matrix.Length][];
            for (int i = 0; i < matrix.Length; i++)
            {
                right[i] = new IKeyInfo[matrix[i].Length / 2 + 1];
                int xj = matrix[i].Length - right[i].Length;
                for (int j = xj; j < matrix[i].Length; j++)
                {
                    right[i][j - xj] = matrix[i][j];
                }
            }
            return right;
        }
    }
}
