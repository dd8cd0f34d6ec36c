/*
 * Splits a list of words into display rows by their shown lengths. Each row records its start
 * index (star), its item count (num) and its length sum (MaxSum). The list overload chains rows,
 * each starting where the previous one ended, until every item is placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenroRa
{
    public class LayoutInfo
    {
        /// <summary>
        /// The default row target. An item may still be added while the row stays within 1.3 times
        /// this, which is 10.4 for 8.
        /// </summary>
        public const int NUM_LIMIT = 8;
        //单次统计的长度为9，当超出9时立马终止 ////已经实际验证，当数量大于8时，将出现截断
        public int star { set; get; }
        public float MaxSum { set; get; }
        public int num { set; get; }

        public int starAddNum
        {
            get
            {
                return star + num;
            }
        }

        public static LayoutInfo Instance()
        {
            return new LayoutInfo { star = 0, MaxSum = 0, num = 0 };
        }

        public static List<LayoutInfo> StatisticInfo(List<WordStructure> list)
        {
            return StatisticInfo(list, NUM_LIMIT);
        }

        public static List<LayoutInfo> StatisticInfo(List<WordStructure> list, int NumLimit)
        {
            List<LayoutInfo> layoutInfos = new List<LayoutInfo>();
            try
            {
                LayoutInfo pollInfo = Instance();
                // Each row takes at least one item, so star + num grows on every pass and the loop
                // ends.
                while (pollInfo.star + pollInfo.num < list.Count)//如果还没走到头
                {
                    pollInfo = StatisticInfo(list, pollInfo, NumLimit);
                    layoutInfos.Add(pollInfo);
                }
            }
            catch (Exception) { }
            return layoutInfos;
        }

        public static LayoutInfo StatisticInfo(List<WordStructure> list, LayoutInfo info, int NumLimit)
        {
            info = info == null ? Instance() : info;

            LayoutInfo layoutInfo = Instance();
            layoutInfo.star = info.star + info.num;

            for (int i = layoutInfo.star; i < list.Count; i++)
            {
                // An item that would cross 10.4 is left for the next row, and the row closes. For
                // example, a sum of 7.5 with 3.2 next closes at 7.5. The first item of a row is
                // always placed.
                if (layoutInfo.num > 0 && layoutInfo.MaxSum + list[i].getLengthForShow() > NumLimit * 1.3)
                {//如果是中文，中文长度为1，这种长度不得大于 8 但如果是英文，摸索出其长度为中文的0.8，所以 设置为1.3算一个折中数字，如果长于1.3 说明已经多加了一个字
                    break;
                }
                // For lengths 1, 1.6, 2.4, 2.4 and 1.6, the sum runs 1, 2.6, 5.0, 7.4, 9.0. The
                // sum 9.0 reaches 8, so the row closes with five items.
                layoutInfo.MaxSum += list[i].getLengthForShow();
                layoutInfo.num++;
                if (layoutInfo.MaxSum >= NumLimit)//如果已经大于预定义的长度，break
                {
                    break;
                }
            }
            if (layoutInfo.starAddNum == list.Count && layoutInfo.MaxSum < NumLimit)//单独一行无法填满，要向左移
            {
                // A final row that falls short is reported with MaxSum equal to the limit, so its
                // MaxSum no longer shows the real total.
                layoutInfo.MaxSum = NumLimit;
            }
            return layoutInfo;
        }
    }
}
