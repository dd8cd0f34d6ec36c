/*
 * A List whose add method screens each item's ToString text through optional filters for its first
 * and last characters before storing it.
 */
using System.Collections.Generic;
using FenroRa;

namespace LorreTia
{
    public class BiHuaFilterList<T> : List<T>
    {
        private IBiHuaFilter firstZiFilter;
        private IBiHuaFilter lastZiFilter;

        public BiHuaFilterList(int capacity) : base(capacity)
        {
        }

        public bool isHasFilter()
        {
            return firstZiFilter != null;
        }

        public void setFirstZiFilter(IBiHuaFilter firstZiFilter)
        {
            this.firstZiFilter = firstZiFilter;
        }

        public void setLastZiFilter(IBiHuaFilter lastZiFilter)
        {
            this.lastZiFilter = lastZiFilter;
        }

        /// <summary>
        /// Filtering happens only when a first filter is set; without one, the last filter is
        /// ignored and every item is kept. A one-character item that passes the first filter is
        /// added at once. For "ABC", "A" must pass the first filter and "C" the last filter, if one
        /// is set. A failing item is not stored, and the method returns false. Items added through
        /// List's own Add skip this check.
        /// </summary>
        public virtual bool add(T e)
        {
            bool result = true;
            string eStr = e.ToString();
            if (firstZiFilter != null && eStr.Length == 1 && firstZiFilter.isWeNeed(eStr))
            {
                base.Add(e);
                return true;
            }
            if (firstZiFilter != null)
            {
                result = firstZiFilter.isWeNeed(eStr.Substring(0, 1));
                if (lastZiFilter != null)
                {
                    result &= lastZiFilter.isWeNeed(eStr.Substring(eStr.Length - 1));
                }
            }
            if (result)
            {
                base.Add(e);
            }
            return result;
        }
    }
}
