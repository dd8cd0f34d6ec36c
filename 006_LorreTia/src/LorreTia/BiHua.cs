/*
 * Wraps one UnitStructure as an IPinyinOrBiHua entry. ToString shows the wrapped structure's name,
 * and getBiHua and setBiHua read and replace it. The ShengMu and YunMu getters return null, and
 * their setters ignore the argument.
 */
using FenroRa;

namespace LorreTia
{
    public class BiHua : IPinyinOrBiHua
    {
        private UnitStructure biHua;

        public BiHua(UnitStructure biHua)
        {
            this.biHua = biHua;
        }

        public override string ToString()
        {
            return biHua.getName();
        }

        public UnitStructure getBiHua()
        {
            return biHua;
        }

        public void setBiHua(UnitStructure biHua)
        {
            this.biHua = biHua;
        }

        public UnitStructure getShengMu()
        {
            return null;
        }

        public void setShengMu(UnitStructure shengMu)
        {
        }

        public UnitStructure getYunMu()
        {
            return null;
        }

        public void setYunMu(UnitStructure yunMu)
        {
        }

        public bool delete()
        {
            return true;
        }

        /// <summary>
        /// Returns a fixed display length of 3 whatever the wrapped structure's name is.
        /// </summary>
        public int getShowLenght()
        {
            return 3;
        }
    }
}
