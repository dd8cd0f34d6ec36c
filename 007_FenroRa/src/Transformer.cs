/*
 * Parses one word-list line into the inherited word, initial and final fields. invoke splits the
 * line on firstSign and picks the word and pinyin fields by index. It then splits the pinyin on
 * secondSign and converts the syllables with PYTranformer. Both signs are used as regular
 * expression patterns, and any failure sets canNotTransform and returns the same instance.
 */
using System.Text.RegularExpressions;

namespace FenroRa
{
    internal class Transformer : WordStructure
    {
        private PYTranformer pyTranformer = new PYTranformer();
        public int wordIndex = 1;
        public int pyIndex = 0;
        public string firstSign;
        public string secondSign;
        private bool canNotTransform = false;

        public Transformer()
        {

        }

        public bool isCanNotTransform()
        {
            return canNotTransform;
        }

        public Transformer invoke(string line)
        {
            string[] split = Regex.Split(line, firstSign);
            int len = split.Length;
            // Fails when there are fewer than two fields, or when either index falls outside the
            // fields.
            if (len < 2 || len <= wordIndex || len <= pyIndex)
            {
                canNotTransform = true;
                return this;
            }
            setWord(split[wordIndex]);
            string PY = split[pyIndex];
            string[] pys = this.split(PY, secondSign);
            // Needs one syllable per character and 2 to 20 characters. With the default indexes,
            // "zhang'san 张三" split on " " gives the pinyin "zhang'san", and "张三" matches its two
            // syllables.
            if (getWord().Length != pys.Length ||
                    getWord().Length > 20 || getWord().Length < 2)
            {
                canNotTransform = true;
                return this;
            }
            string[] result = pyTranformer.tranformPYs(pys);
            if (result == null)
            {
                canNotTransform = true;
                return this;
            }
            setShengmu(result[0]);
            setYunmu(result[1]);
            if (result[0].Contains("0"))
                setSpecial(result[0] + result[1]);
            else
                setSpecial("");
            canNotTransform = false;
            return this;
        }

        /**
         * 用来分割拼音的
         *
         * @param PY
         * @param sign
         * @return
         */
        private string[] split(string PY, string sign)
        {
            // Drops one leading separator, so "'zhang'san" splits into two syllables instead of
            // having an empty first one. Only the first character of the sign is compared.
            if (PY.Length > 0 && PY[0] == sign[0])
                PY = PY.Substring(1);
            return Regex.Split(PY, sign);
        }
    }
}
