/*
 * Expands a typed syllable sequence into its fuzzy-pinyin variants, and records the leading
 * initials and finals of a sequence for fuzzy queries. analyzeBlurPinYin walks the syllables in
 * order and asks getBlurPinyinOrBiHuas for each syllable's alternatives. It then uses getMultiCopy
 * to copy every partial sequence once per alternative, and appendBlurPinYin to extend each copy
 * with its own alternative. initPinYin fills two static InfoUnit buffers that every instance
 * shares, and copies them into the strings that getSheng and getYun return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenroRa;

namespace LorreTia
{
    public class BlurPinYInQueryInfo
    {
        /// <summary>
        /// Static, so every instance and every initPinYin call clears and reuses this same buffer.
        /// </summary>
        private static InfoUnit shengUnit = new InfoUnit();

        private static InfoUnit yunUnit = new InfoUnit();
        private string sheng;
        private string yun;

        /// <summary>
        /// Starts from one empty sequence and multiplies it for each syllable, stopping at the
        /// first stroke entry. Example: two syllables with two alternatives each grow the list from
        /// 1 to 2 to 4 sequences. Removing the first sequence, which only ever received each
        /// syllable's own form, leaves 3 fuzzy variants.
        /// </summary>
        public static List<PinYinOrBiHuaVectors> analyzeBlurPinYin(PinYinOrBiHuaVectors pinYinOrBiHuaVectors)
        {
            var fatherWords = new List<PinYinOrBiHuaVectors>();
            try
            {
                fatherWords.Add(new tempVectors());
                var vectors = pinYinOrBiHuaVectors.getVector();
                for (var i = 0; i < vectors.Count; i++)
                {
                    List<IPinyinOrBiHua> blurpinyins = null;
                    List<PinYinOrBiHuaVectors> resultTemp = fatherWords;
                    var temp = vectors[i];
                    if (temp is BiHua) break;
                    // The cap is checked before expanding, so one step can still multiply 63
                    // sequences by up to 4. Once 64 or more exist, each later syllable is appended
                    // unchanged to every sequence.
                    if (fatherWords.Count < 64)
                    {
                        blurpinyins = getBlurPinyinOrBiHuas(temp);
                        resultTemp = getMultiCopy(fatherWords, blurpinyins);
                    }
                    else
                    {
                        blurpinyins = new List<IPinyinOrBiHua> { temp };
                    }
                    appendBlurPinYin(fatherWords, blurpinyins, resultTemp);
                    fatherWords = resultTemp;
                }

                // Index 0 always received alternative 0, which is the syllable itself, so it is
                // the unmodified input and is dropped.
                fatherWords.RemoveAt(0);
            }
            catch (Exception)
            {
            }

            // Any exception is swallowed, and the list as it stood at that moment is returned,
            // possibly still holding the unmodified sequence at index 0.
            return fatherWords;
        }

        /// <summary>
        /// Block i of resultTemp, which has result.Count entries, receives alternative i. Block 0
        /// holds the original sequence objects, because getMultiCopy puts them first.
        /// </summary>
        private static void appendBlurPinYin(List<PinYinOrBiHuaVectors> result, List<IPinyinOrBiHua> blurPinYins,
            List<PinYinOrBiHuaVectors> resultTemp)
        {
            for (var i = 0; i < blurPinYins.Count; i++)
            {
                var temp = blurPinYins[i];
                for (var j = 0; j < result.Count; j++) resultTemp[i * result.Count + j].add(temp);
            }
        }

        /// <summary>
        /// Keeps the original objects first and appends a Copy() of the whole list once for each
        /// alternative beyond the first, giving list.Count × blurPinYins.Count entries.
        /// </summary>
        private static List<PinYinOrBiHuaVectors> getMultiCopy(List<PinYinOrBiHuaVectors> list,
            List<IPinyinOrBiHua> blurPinYins)
        {
            var result = new List<PinYinOrBiHuaVectors>();
            result.AddRange(list);
            for (var i = 1; i < blurPinYins.Count; i++)
            for (var j = 0; j < list.Count; j++)
                result.Add(list[j].Copy());
            return result;
        }

        public static List<IPinyinOrBiHua> getBlurPinyinOrBiHuas(IPinyinOrBiHua temp)
        {
            List<BlurPinYinPair> blurPinYinPairsList = BlurPinYins.getBlurPinYinPairs().getBlurPinYinPairsList();
            UnitStructure shengUnit = null;
            UnitStructure yunUnit = null;
            // Takes the first pair that maps the initial and the first pair that maps the final.
            // When a pair matches the initial, continue skips testing that same pair for the
            // final.
            foreach (BlurPinYinPair temppair in blurPinYinPairsList)
            {
                if (shengUnit == null)
                {
                    var tempUnit = temppair.getBlurPinYin(temp.getShengMu());
                    if (tempUnit != null)
                    {
                        shengUnit = tempUnit;
                        continue;
                    }
                }

                if (yunUnit == null)
                {
                    var tempUnit = temppair.getBlurPinYin(temp.getYunMu());
                    if (tempUnit != null) yunUnit = tempUnit;
                }

                if (shengUnit != null && yunUnit != null) break;
            }

            // Holds the syllable itself first, then up to three variants: new initial, new final,
            // and both. Each variant is kept only if PYInformation.isYunSuitSheng accepts its
            // combination.
            var result = new List<IPinyinOrBiHua>();
            result.Add(temp);
            if (shengUnit != null && PYInformation.isYunSuitSheng(shengUnit, temp.getYunMu()))
            {
                var tempPy = new Pinyin();
                tempPy.setYunMu(temp.getYunMu());
                tempPy.setShengMu(shengUnit);
                result.Add(tempPy);
            }

            if (yunUnit != null && PYInformation.isYunSuitSheng(temp.getShengMu(), yunUnit))
            {
                var tempPy = new Pinyin();
                tempPy.setShengMu(temp.getShengMu());
                tempPy.setYunMu(yunUnit);
                result.Add(tempPy);
            }

            if (shengUnit != null && yunUnit != null && PYInformation.isYunSuitSheng(shengUnit, yunUnit))
            {
                var tempPy = new Pinyin();
                tempPy.setShengMu(shengUnit);
                tempPy.setYunMu(yunUnit);
                result.Add(tempPy);
            }

            return result;
        }


        /*
         * 获得主要拼音信息，用于在L 查询模糊音词条
         */
        public string getSheng()
        {
            return sheng;
        }


        /*
         * 获得主要韵母信息，用于在L 查询模糊音词条
         */
        public string getYun()
        {
            return yun;
        }

        /*
         * 初始化当前信息结构
         */
        public BlurPinYInQueryInfo initPinYin(PinYinOrBiHuaVectors pinYinOrBiHuaVectors)
        {
            shengUnit.clear();
            yunUnit.clear();
            var index = pinYinOrBiHuaVectors.getIndex();
            foreach (var temp in pinYinOrBiHuaVectors.getVector())
            {
                // Copies the first index + 1 syllables. With index 1, two syllables pass before
                // the check sees -1.
                if (index-- < 0) break;
                shengUnit.appandInfo(temp.getShengMu());
                yunUnit.appandInfo(temp.getYunMu());
            }

            // Turning the buffers into strings keeps this instance's values fixed after another
            // initPinYin call clears the shared buffers.
            sheng = shengUnit.ToString();
            yun = yunUnit.ToString();
            return this;
        }


        /// <summary>
        /// Concrete empty sequence, used only as the starting seed in analyzeBlurPinYin.
        /// </summary>
        private class tempVectors : PinYinOrBiHuaVectors
        {
            protected override void onSetFocusSub()
            {
            }
        }
    }
}
