/*
 * Keeps the code being typed as one list, with pinyin syllables first and strokes always after
 * them. Initials and finals are written into temp, which getTemp inserts just before the strokes;
 * that syllable stays open until clearTemp or a stroke ends it. The chosen-syllable index is reset
 * by every edit. removeFromHead and popFromHistory move committed syllables onto and off a stack
 * so that a commit can be undone. getCurrentPinYinInfo and toStringWithoutFormat hand the list to
 * queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenroRa;

namespace LorreTia
{
    /// <summary>
    /// 正在输入的编码：按输入顺序排列的拼音音节，笔画总在最后。
    /// 一次滑动只编辑一个音节（temp），滑动结束时clearTemp，下一次滑动另起一个音节。
    /// </summary>
    public class PinYinOrBiHuaVectors
    {
        private List<IPinyinOrBiHua> vector = new List<IPinyinOrBiHua>();

        /// <summary>
        /// 被选中的音节，-1为没有选中
        /// </summary>
        private int index = -1;

        /// <summary>
        /// 当前这一次滑动正在编辑的音节
        /// </summary>
        private IPinyinOrBiHua temp;

        /// <summary>
        /// 每次从头部移走的编码及上屏的字数，供撤销上屏使用
        /// </summary>
        private Stack<KeyValuePair<int, List<IPinyinOrBiHua>>> history = new Stack<KeyValuePair<int, List<IPinyinOrBiHua>>>();

        public List<IPinyinOrBiHua> getVector()
        {
            return vector;
        }

        /// <summary>
        /// 当前位置：选中的音节，没有选中时为最后一个拼音音节
        /// </summary>
        public int getIndex()
        {
            // Strokes sit at the end, so with [ni, hao, stroke] and nothing chosen the position is
            // 3 - 1 - 1 = 1 (hao); with no syllables at all it is -1.
            return index == -1 ? vector.Count - getBiHuaCounter() - 1 : index;
        }

        public int size()
        {
            return vector.Count;
        }

        public IPinyinOrBiHua get(int i)
        {
            return vector[i];
        }

        public void add(IPinyinOrBiHua pinyinOrBiHua)
        {
            vector.Add(pinyinOrBiHua);
        }

        public PinYinOrBiHuaVectors Copy()
        {
            // The copy gets its own list and an empty history, so a commit cannot be undone on it;
            // temp and the elements themselves stay shared references.
            var copy = (PinYinOrBiHuaVectors)MemberwiseClone();
            copy.vector = new List<IPinyinOrBiHua>(vector);
            copy.history = new Stack<KeyValuePair<int, List<IPinyinOrBiHua>>>();
            return copy;
        }

        /// <summary>
        /// 选中一个音节，之后的查询只到这个音节为止；null取消选中
        /// </summary>
        public void choicePinyin(IPinyinOrBiHua pinyin)
        {
            // Items are matched by reference; a syllable not in the list gives -1, the same as no
            // choice.
            index = pinyin == null ? -1 : vector.FindIndex(i => ReferenceEquals(i, pinyin));
            onSetFocusSub();
        }

        /// <summary>
        /// 选中的音节改变之后，供子类处理
        /// </summary>
        protected virtual void onSetFocusSub()
        {
        }

        /// <summary>
        /// 删除选中的音节或笔画，没有选中时删除最后一个拼音音节
        /// </summary>
        public void remove()
        {
            var i = getIndex();
            // With no syllable present getIndex is -1 and nothing is removed, but the choice and
            // temp are still reset.
            if (i >= 0)
            {
                vector.RemoveAt(i);
            }
            index = -1;
            temp = null;
        }

        /// <summary>
        /// 删除键：先删最后一个音节的韵母，再删整个音节
        /// </summary>
        public void delete()
        {
            if (vector.Count == 0)
            {
                return;
            }
            temp = null;
            index = -1;
            // The last item's own delete decides the outcome: only when it returns true is the
            // item removed from the list. The last item may be a stroke.
            if (vector[vector.Count - 1].delete())
            {
                vector.RemoveAt(vector.Count - 1);
            }
        }

        /// <summary>
        /// 上屏之后从头部移走number个音节（上屏number个字），笔画随之清除；记入历史
        /// </summary>
        public void removeFromHead(int number)
        {
            // At most the number of syllables present is removed, yet history records the
            // requested number, which popFromHistory returns. Example: [ni, hao, stroke] with 1
            // leaves [hao] and stores (1, [ni, stroke]).
            var count = Math.Min(number, vector.Count - getBiHuaCounter());
            var removed = vector.GetRange(0, count);
            removed.AddRange(vector.Where(i => i is BiHua));
            vector.RemoveRange(0, count);
            vector.RemoveAll(i => i is BiHua);
            history.Push(new KeyValuePair<int, List<IPinyinOrBiHua>>(number, removed));
            index = -1;
            temp = null;
        }

        /// <summary>
        /// 撤销上一次上屏：把移走的编码放回头部，返回当时上屏的字数，没有历史时返回0
        /// </summary>
        public int popFromHistory()
        {
            if (history.Count == 0)
            {
                return 0;
            }
            var last = history.Pop();
            // Syllables go back in front and strokes back to the end, so undoing (1, [ni, stroke])
            // on [hao] gives [ni, hao, stroke].
            vector.InsertRange(0, last.Value.Where(i => !(i is BiHua)));
            vector.AddRange(last.Value.Where(i => i is BiHua));
            index = -1;
            temp = null;
            return last.Key;
        }

        /// <summary>
        /// 别的文字上屏之后，之前的上屏不再能撤销
        /// </summary>
        public void clearHistory()
        {
            history.Clear();
        }

        /// <summary>
        /// 不带分隔符的拼音，如"nihao"
        /// </summary>
        public string toStringWithoutFormat()
        {
            var sb = new StringBuilder();
            foreach (var i in vector)
            {
                if (!(i is BiHua))
                {
                    sb.Append(i.ToString());
                }
            }
            return sb.ToString();
        }

        public CurrentPinYinInfo getCurrentPinYinInfo()
        {
            // Unlike getIndex, no choice is reported here as the list length, which
            // QueryInfoStructure treats as no cut.
            return new CurrentPinYinInfo
            {
                Pinyins = new List<IPinyinOrBiHua>(vector),
                Index = index == -1 ? vector.Count : index
            };
        }

        /// <summary>
        /// 韵母能否与正在输入的音节的声母相拼
        /// </summary>
        public bool isYunMuSuitNowShengMu(UnitStructure yunMu)
        {
            // With no syllable being typed the initial is null, and the check passes.
            return yunMu != null && PYInformation.isYunSuitSheng(temp?.getShengMu(), yunMu);
        }

        public void inputShengMuStructure(UnitStructure shengMu)
        {
            if (shengMu == null)
            {
                return;
            }
            getTemp().setShengMu(shengMu);
        }

        /// <summary>
        /// keyCount为组成该韵母的按键数，韵母总是写入正在输入的音节
        /// </summary>
        public void inputYunMuStructure(UnitStructure yunMu, int keyCount)
        {
            if (yunMu == null)
            {
                return;
            }
            getTemp().setYunMu(yunMu);
        }

        /// <summary>
        /// 一次滑动的第一个声母或韵母新起一个音节，放在笔画之前
        /// </summary>
        private IPinyinOrBiHua getTemp()
        {
            if (temp == null)
            {
                temp = Pinyin.Obtain(PYInformation.empty, PYInformation.empty);
                // Inserted before the strokes so that they stay last; any chosen syllable is
                // cleared.
                vector.Insert(vector.Count - getBiHuaCounter(), temp);
                index = -1;
            }
            return temp;
        }

        /// <summary>
        /// 笔画筛选候选的首字（前两笔）和末字（后两笔），最多4笔，且须先有拼音
        /// </summary>
        public bool inputBiHuaStruture(UnitStructure biHua)
        {
            var biHuaCounter = getBiHuaCounter();
            // Rejected when four strokes already exist, or when the list holds only strokes or
            // nothing, that is, when no pinyin has been entered yet.
            if (biHuaCounter >= 4 || vector.Count == biHuaCounter)
            {
                return false;
            }
            // A stroke ends the current syllable, so the next initial starts a new one.
            temp = null;
            vector.Add(new BiHua(biHua));
            return true;
        }

        public int getBiHuaCounter()
        {
            return vector.Count(i => i is BiHua);
        }

        public void clear()
        {
            vector.Clear();
            history.Clear();
            index = -1;
            temp = null;
        }

        /// <summary>
        /// 一次滑动结束，下一次滑动另起音节
        /// </summary>
        public void clearTemp()
        {
            temp = null;
        }
    }
}
