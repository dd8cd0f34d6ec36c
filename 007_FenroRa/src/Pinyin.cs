/*
 * Holds one syllable as an initial and a final, and implements IPinyinOrBiHua with stroke
 * accessors that do nothing. delete removes the final first, and equality and hashing compare both
 * parts.
 */
using System;

namespace FenroRa
{
    public class Pinyin : IPinyinOrBiHua
    {
        private UnitStructure shengMu;
        private UnitStructure yunMu;

        public static IPinyinOrBiHua Obtain(UnitStructure shengMu, UnitStructure yunMu)
        {
            Pinyin pinyin = new Pinyin();
            ((IPinyinOrBiHua)pinyin).setShengMu(shengMu);
            ((IPinyinOrBiHua)pinyin).setYunMu(yunMu);
            return pinyin;
        }

        public override string ToString()
        {
            return shengMu.getName() + yunMu.getName();
        }

        /// <summary>
        /// Always null here, and setBiHua discards its argument.
        /// </summary>
        public UnitStructure getBiHua()
        {
            return null;
        }

        public void setBiHua(UnitStructure biHua)
        {
        }

        public UnitStructure getShengMu()
        {
            return shengMu;
        }

        public void setShengMu(UnitStructure shengMu)
        {
            this.shengMu = shengMu;
        }

        public UnitStructure getYunMu()
        {
            return yunMu;
        }

        public void setYunMu(UnitStructure yunMu)
        {
            this.yunMu = yunMu;
        }

        /**
         * 删除
         *
         * @return 是否删除
         */
        public bool delete()
        {
            // If the final is already empty or the initial is empty, nothing changes and true is
            // returned. Otherwise the final is cleared and false is returned. Example: zh+ang
            // becomes zh+empty with false, and the next call returns true.
            bool dstr = false;
            if (getYunMu().Equals(PYInformation.empty))
            {
                dstr = true;
            }
            else if (getShengMu().Equals(PYInformation.empty))
            {
                dstr = true;
            }
            else
            {
                setYunMu(PYInformation.empty);
            }
            return dstr;
        }

        public override bool Equals(Object o)
        {
            if (this == o) return true;
            if (o == null || GetType()!= o.GetType()) return false;

            Pinyin pinyin = (Pinyin)o;

            // Compares each part in a null-safe way, so two instances whose parts are both null
            // are equal.
            if (shengMu != null ? !shengMu.Equals(pinyin.shengMu) : pinyin.shengMu != null) return false;
            return yunMu != null ? yunMu.Equals(pinyin.yunMu) : pinyin.yunMu == null;
        }

        public override int GetHashCode()
        {
            int result = shengMu != null ? shengMu.GetHashCode() : 0;
            // Combines the two part hashes with the usual 31 multiplier, in step with Equals, and
            // counts null parts as 0.
            result = 31 * result + (yunMu != null ? yunMu.GetHashCode() : 0);
            return result;
        }

        public int getShowLenght()
        {
            // Has a floor of 3, so a text of length 1 gives 3 and "zhang" gives 5.
            int len = ToString().Length;
            if (len <= 3)
                return 3;
            return len;
        }
    }
}
