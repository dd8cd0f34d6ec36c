/*
 * Builds a code string with one character per appended pinyin unit, writing '?' for the empty
 * unit. It tracks whether every character is unknown and whether any '?' occurs.
 * generateToNewByIndex copies a prefix into a new unit with its flags worked out again, and clear
 * resets the unit for reuse.
 */
using System;
using System.Text;

namespace FenroRa
{
    /**
     * 用于抽象多音字的概念，这里可能会有以下情况： 1. ？？chang 多个问号加上一个chang 2. chu？ang
     * zh???u（zh+2个问号+u） 等组合情况，这里用一个多音字InfoUnit类来抽象 如zhang zhang会生成z-zh-zha-zhan-zhang等多个InfoUnit类来抽象zhang
     * 代表了z zh zha zhan zhang五种多音同一个前缀。。。
     */
    public class InfoUnit
    {
        /// <summary>
        /// The index must be below the current length of the string.
        /// </summary>
        public bool isUnknowAt(int index)
        {
            return str[index] == '?';
        }

        /// <summary>
        /// Starts true because an empty unit has no known character, and the first non-empty append
        /// clears it.
        /// </summary>
        private bool allUnknow = true;

        public bool isAllUnknow()
        {
            return allUnknow;
        }

        public void setIsAllUnknow(bool isAllUnknow)
        {
            this.allUnknow = isAllUnknow;
        }

        private bool unknowInside = false;

        public bool isUnknowInside()
        {
            return unknowInside;
        }

        public void setIsUnknowInside(bool isUnknowInside)
        {
            this.unknowInside = isUnknowInside;
        }

        private StringBuilder str = new StringBuilder();

        /// <summary>
        /// Returns the live builder, so edits made through it change this unit without updating the
        /// flags.
        /// </summary>
        public StringBuilder getString()
        {
            return str;
        }

        public void setString(StringBuilder str)
        {
            this.str = str;
        }

        /**
         * 重置该类
         */
        public void clear()
        {
            allUnknow = true;
            unknowInside = false;
            str.Length = 0;
        }

        /**
         * 填充信息单元
         *
         * @param tempPinyin
         * @return 信息单元中最后一个字符
         */
        public char appandInfo(UnitStructure tempPinyin)
        {
            // The return value is the unit's own store character, even when '?' was written for
            // the empty unit.
            if (tempPinyin.Equals(PYInformation.empty))
            {
                str.Append('?');
                setIsUnknowInside(true);
            }
            else
            {
                str.Append(tempPinyin.store);
                setIsAllUnknow(false);
            }
            return tempPinyin.store;
        }

        public override string ToString()
        {
            return str.ToString();
        }

        /**
         * 根据位数来生成一个InfoUnit
         *
         * @param index
         * @return
         */
        public InfoUnit generateToNewByIndex(int index)
        {
            // Example: for "z?a" with index 1, the result is "z?" with unknowInside true and
            // allUnknow false, since 'z' is known.
            InfoUnit info = new InfoUnit();
            info.unknowInside = isHaveUnknewBeforeIndex(index);
            for (int i = 0; i <= index; i++)
            {
                if (str[i] != '?')
                {
                    info.allUnknow = false;
                    break;
                }
            }
            info.str.Append(str.ToString().Substring(0, index + 1));
            return info;
        }

        public bool isHaveUnknewBeforeIndex(int index)
        {
            // True when the first '?' lies at or before index. For "ab?", index 1 gives false and
            // index 2 gives true.
            int max = str.ToString().IndexOf("?");
            return max < 0 ? false : !(max > index);
        }
    }
}
