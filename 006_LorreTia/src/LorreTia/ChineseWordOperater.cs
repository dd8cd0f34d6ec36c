/*
 * Keeps the candidate list last shown and applies the user's actions on words to the word database
 * through ChineseWordsSQliteLayer. Committed words wait in wordWaitBeCreated until no pinyin
 * remains; they are then joined into one phrase, which is inserted if it is new. Frequency changes
 * are measured against the first shown candidate. updateSpecial rewrites each changed word's
 * special string from the handler's current pinyin before the word is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace LorreTia
{
    public class ChineseWordOperater : FenroRa.IWordOperate
    {
        /// <summary>
        /// Parts committed one after another for the current pinyin. creatWord joins them into a
        /// phrase, and popWordWaitBeCreated trims the last one on undo.
        /// </summary>
        private List<FenroRa.WordStructure> wordWaitBeCreated = new List<FenroRa.WordStructure>();
        private List<FenroRa.WordStructure> recentWords;
        private List<FenroRa.IPinyinOrBiHua> pinyins;
        private FenroRa.WordStructure recentWord;

        private ChineseWordsSQliteLayer sqliteLayer = new ChineseWordsSQliteLayer(1);

        private PinYinOrBiHuaHandler handler;

        public List<FenroRa.WordStructure> RecentWords
        {
            get => recentWords;
            set => recentWords = value;
        }

        public FenroRa.WordStructure RecentWord
        {
            get => recentWord;
        }

        /// <summary>
        /// Commits the first candidate. Returns false when no candidate is shown, so the caller can
        /// handle the key normally.
        /// </summary>
        public bool inputFirstWord(FenroRa.CrossIMECoreHandler coreHandler)
        {
            if (recentWords != null && recentWords.Count > 0)
            {
                recentWords[0].inputBy(coreHandler);
                return true;
            }

            return false;
        }

        public ChineseWordOperater(PinYinOrBiHuaHandler handler)
        {
            this.handler = handler;
        }

        public void popWordWaitBeCreated()
        {
            if (wordWaitBeCreated.Count > 0)
            {
                wordWaitBeCreated.RemoveAt(wordWaitBeCreated.Count - 1);
            }
        }

        public void ClearWaitBeCreated()
        {
            wordWaitBeCreated.Clear();
        }

        /// <summary>
        /// While pinyin is left, the word only waits in the queue. Otherwise the queue is joined
        /// and stored, and the finally block always empties it.
        /// </summary>
        public async Task creatWord(FenroRa.WordStructure word, bool isHasPinyin)
        {
            wordWaitBeCreated.Add(word);
            if (isHasPinyin)
            {
                return;
            }

            try
            {
                // A single committed word is not a new phrase, so nothing is inserted.
                if (wordWaitBeCreated.Count > 1)
                {
                    var sbWord = new StringBuilder();
                    var sbShouMu = new StringBuilder();
                    var sbYunMu = new StringBuilder();
                    foreach (var temp in wordWaitBeCreated)
                    {
                        // Any part without an initial cancels the phrase, and the finally block
                        // still clears the queue.
                        if (temp.getShengmu().Length == 0)
                        {
                            return;
                        }

                        sbWord.Append(temp.getWordAfterHide());
                        sbShouMu.Append(temp.getShengmu());
                        sbYunMu.Append(temp.getYunmu());
                    }

                    {
                        var temp = new FenroRa.WordStructure();
                        // New phrases start with frequency 200 and are inserted only if the
                        // database does not already hold them.
                        temp.setInfo(sbWord.ToString(), sbShouMu.ToString(), sbYunMu.ToString(), 200, "", 0,
                            FenroRa.IWordLayerType.PHRASE);
                        if (!await sqliteLayer.isHas(temp))
                        {
                            insert(temp);
                        }
                    }
                }
            }
            finally
            {
                ClearWaitBeCreated();
            }
        }

        /*
		 * 将此词置顶
		 */
        public async Task upToHead(FenroRa.WordStructure word)
        {
            // Places the word one above whichever is higher, the top candidate or the word itself.
            // Top 50 and word 10 give 51; top 10 and word 50 also give 51.
            if (recentWords == null)
            {
                return;
            }

            var frequencyBase = recentWords[0].getFrequency();
            var wordFrequency = word.getFrequency();
            wordFrequency = frequencyBase > wordFrequency ? frequencyBase + 1 : wordFrequency + 1;
            word.setFrequency(wordFrequency);
            updateSpecial(word);
            // Stored at once, unlike the path through update.
            sqliteLayer.updateWordImmediately(word);
        }

        public void delete(FenroRa.WordStructure word)
        {
            sqliteLayer.delete(word);
        }

        public void insert(FenroRa.WordStructure word)
        {
            sqliteLayer.insert(word);
        }

        /// <summary>
        /// Works on a clone, so the caller's object keeps its old frequency. A word far below the
        /// top jumps halfway: top 100 and word 10 give 55. Otherwise it rises by one: top 12 and
        /// word 10 give 11.
        /// </summary>
        public void update(FenroRa.WordStructure wordStructure)
        {
            if (recentWords == null)
            {
                return;
            }

            var word = wordStructure.clone();
            var frequencyBase = recentWords[0].getFrequency();
            var wordFrequency = word.getFrequency();
            var frequencyLimit = frequencyBase > wordFrequency + 5 ? (frequencyBase + wordFrequency) / 2 : wordFrequency + 1;
            wordFrequency = frequencyLimit > wordFrequency ? frequencyLimit : wordFrequency + 1;
            word.setFrequency(wordFrequency);
            updateSpecial(word);
            sqliteLayer.update(word);
        }

        /// <summary>
        /// Only records the word. CoreHandler reads it back through RecentWord as the source for
        /// association.
        /// </summary>
        internal void refreshWordFrequency(FenroRa.WordStructure word)
        {
            this.recentWord = word;
        }

        /// <summary>
        /// Takes one syllable per character of the word, stopping at a stroke entry. It builds the
        /// store values of all initials followed by those of all finals. If no syllable is taken,
        /// the old special is kept.
        /// </summary>
        private void updateSpecial(FenroRa.WordStructure word)
        {
            var cur = 0;
            var sb = new StringBuilder();
            var sb1 = new StringBuilder();
            foreach (var py in handler.getPinYinOrBiHuaVectors().getVector())
            {
                if (py is BiHua) break;
                if (cur == word.getWord().Length) break;
                cur++;
                sb.Append(py.getShengMu().store);
                sb1.Append(py.getYunMu().store);
            }

            var special = sb.Append(sb1).ToString();
            word.setSpecial(special.Equals("") ? word.getSpecial() : special);
        }
    }
}
