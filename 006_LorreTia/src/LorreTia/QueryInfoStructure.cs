/*
 * Turns a PinYinOrBiHuaVectors into query data. toQueryInformation walks the syllables, skipping
 * strokes, and fills the initials and finals InfoUnits, the feature string and the stroke count.
 * generateToNewByIndex then cuts all of these down to the chosen syllable. The completeness checks
 * run on either the cut or the uncut result.
 */
using System.Text;
using FenroRa;

namespace LorreTia
{
    /// <summary>
    /// 由输入的编码生成的查询信息：声母串、韵母串（未输入的为'?'）、特征码和笔画数
    /// </summary>
    public class QueryInfoStructure
    {
        private PinYinOrBiHuaVectors vectors;
        private InfoUnit shengInfo = new InfoUnit();
        private InfoUnit yunInfo = new InfoUnit();

        /// <summary>
        /// 特征码：各音节声母的存储字符接各音节韵母的存储字符，未输入的为'0'，如"nh"+"i0"
        /// </summary>
        private StringBuilder specialString = new StringBuilder();

        /// <summary>
        /// 被选中的音节，-1为没有选中
        /// </summary>
        private int index = -1;
        private int biHuaNumber;

        public static QueryInfoStructure toQueryInformation(PinYinOrBiHuaVectors vectors)
        {
            var info = new QueryInfoStructure();
            info.vectors = vectors;
            var current = vectors.getCurrentPinYinInfo();
            info.biHuaNumber = vectors.getBiHuaCounter();
            var yunString = new StringBuilder();
            foreach (var pinyin in current.Pinyins)
            {
                if (pinyin is BiHua)
                {
                    continue;
                }
                info.shengInfo.appandInfo(pinyin.getShengMu());
                info.yunInfo.appandInfo(pinyin.getYunMu());
                // Initial stores are appended directly, while final stores collect in yunString
                // and are appended after the loop, so all initials come before all finals.
                info.specialString.Append(pinyin.getShengMu().store);
                yunString.Append(pinyin.getYunMu().store);
            }
            info.specialString.Append(yunString);
            // 选中的是笔画时不截取
            info.index = current.Index < info.length() ? current.Index : -1;
            return info;
        }

        /// <summary>
        /// 截取到被选中的音节为止的查询信息；没有选中时为其本身
        /// </summary>
        public QueryInfoStructure generateToNewByIndex()
        {
            if (index == -1)
            {
                return this;
            }
            var info = new QueryInfoStructure();
            info.vectors = vectors;
            info.biHuaNumber = biHuaNumber;
            // The cut copy keeps index at -1, so calling generateToNewByIndex on it again returns
            // it unchanged.
            info.shengInfo = shengInfo.generateToNewByIndex(index);
            info.yunInfo = yunInfo.generateToNewByIndex(index);
            var special = specialString.ToString();
            // Keeps index + 1 initials from the start and index + 1 finals from offset length().
            // For "nhiC" with two syllables and index 0, that gives "n" + "i" = "ni".
            info.specialString.Append(special, 0, index + 1).Append(special, length(), index + 1);
            return info;
        }

        public PinYinOrBiHuaVectors getPinYinOrBiHuaVectors()
        {
            return vectors;
        }

        public int getIndex()
        {
            return index;
        }

        /// <summary>
        /// 音节数
        /// </summary>
        public int length()
        {
            // Counts syllables by the length of the initials string.
            return shengInfo.getString().Length;
        }

        public int getBiHuaNumber()
        {
            return biHuaNumber;
        }

        /// <summary>
        /// 每个音节的声母和韵母都已输入
        /// </summary>
        public bool isCompletePY()
        {
            return !shengInfo.isUnknowInside() && !yunInfo.isUnknowInside();
        }

        public bool isCompletePYByIndex()
        {
            return generateToNewByIndex().isCompletePY();
        }

        public InfoUnit getShengInfo()
        {
            return shengInfo;
        }

        public InfoUnit getYunInfo()
        {
            return yunInfo;
        }

        public StringBuilder getSpecialString()
        {
            return specialString;
        }
    }
}
