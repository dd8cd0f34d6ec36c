/*
 * A candidate word with its initial and final spellings, frequency, a count of leading characters
 * to hide, and an attr code that records where it came from. What the user sees comes from
 * getShowWord: the word after hiding, passed through ChineseConverter when an instance exists.
 * Display length, equality and ToString all build on getShowWord. Instances can come from a shared
 * 400-slot ObjectBuffer, and they act on a CrossIMECoreHandler through inputBy, deleteBy and
 * upToHeadBy.
 */
using System;
using System.Text;
namespace FenroRa
{

    public class WordStructure : IGetLengthForShow
    {
        private String shengmu = "";
        private String word = "";
        private String yunmu = "";
        private int frequency;
        private String special = "";
        private int hideNumber;

		public String Word
		{
			get
			{
				return word;
			}
			set
			{
				this.word = value;
			}
		}


		/// <summary>
		/// Copies all seven fields through setInfo, including special and attr.
		/// </summary>
		public WordStructure(WordStructure structure) {
		setInfo(structure.getWord(), structure.getShengmu(), structure.getYunmu(),
				structure.getFrequency(), structure.getSpecial(), structure.getHideNumber(),structure.getAttr());
    }

    public WordStructure() { 

    }

		/// <summary>
		/// Obtain hands out one of 400 shared instances in rotation, so the object it returns may
		/// still hold an earlier word. Callers should set every field, for example with setInfo.
		/// Recycle steps the ring back by one and does not take a specific instance back.
		/// </summary>
		private static ObjectBuffer<WordStructure> wordStructureBuffer = new ObjectBuffer<WordStructure>(400);

		public static WordStructure Obtain()
		{
            return wordStructureBuffer.obtain();
		}

		public static void Recycle()
		{
            wordStructureBuffer.recycle();
		}

		public WordStructure clone(){
		return new WordStructure(this);
	}

	public bool isSentence()
	{
		return attr == SENTENCE;
	}

    /// <summary>
    /// Sets all seven fields and returns this, so it can be chained directly after Obtain.
    /// </summary>
    public WordStructure setInfo(String word, String shengmu, String yunmu, int frequent, String spe, int hideNumber, int attr) {
		this.word = word;
		this.shengmu = shengmu;
		this.yunmu = yunmu;
		this.frequency = frequent;
		this.hideNumber = hideNumber;
		this.attr = attr;
		setSpecial(spe);
        return this;
    }

		public virtual float getLengthForShow()
		{
			// A single character counts as 1, and longer words count 0.8 per character: 2
			// characters give 1.6 and 3 give 2.4. LayoutInfo adds these up to fill rows.
			int length = getShowWord().Length;
			return length == 1 ? length : length * 0.8f;
		}

        public String getWord()
        {
            return word;
        }

        public WordStructure setWord(String word)
        {
            this.word = word;
            return this;
        }

        public void setShengmu(String sheng)
        {
            this.shengmu = sheng;
        }

        public String getShengmu()
        {
            return shengmu;
        }

        public void setYunmu(String yun)
        {
            this.yunmu = yun;
        }

        public String getYunmu()
        {
            return yunmu;
        }

        public int getFrequency()
        {
            return frequency;
        }

        public void setFrequency(int frequency)
        {
            this.frequency = frequency;
        }

        public String getSpecial()
        {
            return special;
        }

        public void setSpecial(String spe)
        {
            this.special = spe;
        }

        public int getHideNumber()
        {
            return hideNumber;
        }

        public WordStructure setHideNumber(int number)
        {
            this.hideNumber = number;
            return this;
        }

		private int attr;

		/// <summary>
		/// These are the attr codes. isSentence checks for SENTENCE, and cut sets CUT_WORD.
		/// </summary>
		public const int ORIGIN = 0;
		public const int AUTO_CREATE = 1;
		public const int SELF_CREATE = 2;
		public const int IMPORT_WORD = 3;
		public const int SENTENCE = 4;
		public const int CUT_WORD = 5;

		public void setAttr(int attr)
		{
            this.attr = attr;
		}

		public int getAttr()
		{
			return attr;
		}

        public virtual String getShowWord()
        {
            var chemaster = ChineseConverter.getInstance();
            return chemaster == null ? getWordAfterHide() : chemaster.convert(getWordAfterHide());
        }

        public String getWordAfterHide()
        {
            // Drops hideNumber leading characters. The word "abcd" with 1 gives "bcd", with 4
            // gives "", and with more than 4 also gives "". A null word gives "".
            return hideNumber == 0 && null != word ? word : (null == word || hideNumber > word.Length ? "" : word.Substring(hideNumber, word.Length - hideNumber));
        }

        public override bool Equals(object o)
        {
            if (!(o is WordStructure)) return false;
            WordStructure word = (WordStructure)o;
            // Compares the shown text, so two words that convert to the same text under
            // ChineseConverter count as equal when their attr also matches.
            return word.getShowWord().Equals(getShowWord()) && word.getAttr() == getAttr();
        }

        public override string ToString()
        {
            return getShowWord();
        }

        /// <summary>
        /// This is async void, so the caller cannot await it, and the input may complete after the
        /// method returns.
        /// </summary>
        public async virtual void inputBy(CrossIMECoreHandler dealer)
        {
            await dealer.inputWord(this);
        }

        public virtual void deleteBy(CrossIMECoreHandler operater)
        {
            operater.deleteWord(this);
        }

        public virtual void upToHeadBy(CrossIMECoreHandler operater)
        {
            operater.wordUpToHead(this);
        }

        public virtual bool isCanBeOperate()
        {
			return true;
        }

        /// <summary>
        /// Takes the first size characters of word, shengmu and yunmu, so size must not exceed any
        /// of the three lengths. special stays at its default "", and attr becomes CUT_WORD. For
        /// example, size 2 on a four-character word keeps its first two characters.
        /// </summary>
        public WordStructure cut(int size)
        {
            WordStructure item = new WordStructure();
            item.setWord(this.word.Substring(0, size));
            item.shengmu = this.shengmu.Substring(0, size);
            item.yunmu = this.yunmu.Substring(0, size);
            item.hideNumber = this.hideNumber;
            item.frequency = this.frequency;
			item.attr = CUT_WORD;
            return item;
        }

        /// <summary>
        /// True only for pieces made by cut.
        /// </summary>
        public bool isAutoGenerete()
        {
            return attr == CUT_WORD;
        }

        public String toOutputFormatString() {
        String str = PYInformation.reversal(getShengmu(), getYunmu());
        // Returns "" when PYInformation.reversal returns null. Otherwise it returns that result, a
        // space, and the shown word.
        return str == null ? "" : (str + " " + getShowWord());
    }

        public String selfQuaryCondition()
        {
            StringBuilder builder = new StringBuilder();
            // Builds a condition on the columns str, sheng, yun and attr. Text values are quoted
            // with each ' doubled, so it's becomes 'it''s', while attr goes in as a bare number.
            builder.Append(" str = '").Append(escapeQuote(getWord()))
                    .Append( "' and sheng ='")
                    .Append(escapeQuote(getShengmu())).Append("' and yun = '").Append(escapeQuote(getYunmu()))
                    .Append("' and attr =").Append(getAttr());
            return builder.ToString();
        }

        private static String escapeQuote(String value)
        {
            // Null stays null, and StringBuilder.Append adds nothing for a null string, which
            // leaves an empty quoted value.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
