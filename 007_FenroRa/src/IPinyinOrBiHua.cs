/*
 * One pinyin or stroke input entry. The BiHua, ShengMu and YunMu units each have a getter and a
 * setter, delete reports whether something was removed, and getShowLenght gives the entry's
 * display length.
 */
namespace FenroRa
{
    public interface IPinyinOrBiHua
    {
        UnitStructure getBiHua();
        void setBiHua(UnitStructure biHua);
        UnitStructure getShengMu();
        void setShengMu(UnitStructure shengMu);
        UnitStructure getYunMu();
        void setYunMu(UnitStructure yunMu);
        /// <summary>
        /// 因为接口要适应拼音和笔画，因此
        /// 譬如拼音有声母和韵母之分，笔画的话
        /// 没有声母和韵母之分，只有一个键
        /// </summary>
        /// <returns>是否删除</returns>
        bool delete();

        int getShowLenght();
    }
}
