/*
 * Drives Chinese input for the keyboard. It routes keys to PinYinOrBiHuaHandler, commits
 * candidates, teaches ChineseWordOperater from each commit, and switches between the candidate,
 * association and function boards. A commit removes one syllable per character from the pinyin
 * vector. Pinyin that remains refreshes the candidates, while an empty vector leads to the
 * association board or the function board. associateContent is non-null only while association
 * words are shown, and most keys test it to decide whether to leave that mode.
 * fastContentDictionary is rebuilt each time the keyboard shows, and puts stored fast content
 * ahead of the candidates when the pinyin matches it exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BraraNo2Gram;
using FenroRa;

namespace LorreTia
{
    public class CoreHandler : CrossIMECoreHandler
    {
        private PinYinOrBiHuaHandler handler;

        private ChineseWordOperater wordOperater;
        private string associateContent;

        /// <summary>
        /// Maps a raw pinyin string to its fast contents. onShowKeyboard replaces the whole table.
        /// </summary>
        private Dictionary<string, List<string>> fastContentDictionary = new Dictionary<string, List<string>>();

        public CoreHandler()
        {
            handler = new PinYinOrBiHuaHandler();
            wordOperater = new ChineseWordOperater(handler);
        }

        public override void Dispose()
        {
            handler = null;
            base.Dispose();
            wordOperater = null;
        }

        /// <summary>
        /// Any key leaves association mode first. Main type 1 adds a final, main type 2 adds an
        /// initial, and other types are ignored. Errors are reported rather than thrown.
        /// </summary>
        public override void input(IHasKeyInfo hasKeyInfo)
        {
            associateContent = null;
            try
            {
                var iKeyInfo = hasKeyInfo.getIKeyInfo();
                if (iKeyInfo == null)
                {
                    return;
                }

                var pos = iKeyInfo.getMainType();
                switch (pos)
                {
                    case 1:
                        handler?.addYunMuKey(iKeyInfo);
                        break;
                    case 2:
                        handler?.addShengMuKey(iKeyInfo);
                        break;
                }
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        /// <summary>
        /// Selects the given syllable and removes it. Then it refreshes the candidates, or leaves
        /// pinyin input if no syllable remains.
        /// </summary>
        public override void deletePinyin(IPinyinOrBiHua pinyin)
        {
            var handler1 = handler.getPinYinOrBiHuaVectors();
            handler1.choicePinyin(pinyin);
            handler1.remove();
            checkIsHavePinYins();
        }

        public override void endChineseInput()
        {
            handler?.resetInputStatus();
        }

        public override void showSomeWord(List<WordStructure> words)
        {
            // A stale query returns null, and an empty result leaves the old candidates on screen:
            // space and frequency learning both use what is on screen.
            if (words != null && words.Count > 0)
            {
                this.wordOperater.RecentWords = words;
            }
            base.showSomeWord(words);
        }

        protected override void addContent(List<WordStructure> words)
        {
            this.addFastContent(words);
        }

        /// <summary>
        /// Each dictionary list is stored in reverse of database order, and here each entry is
        /// inserted at index 0. So rows a then b end up as a, b, ahead of all candidates.
        /// </summary>
        private void addFastContent(List<WordStructure> words)
        {
            var pinyin = handler.getPinYinOrBiHuaVectors().toStringWithoutFormat();
            if (!fastContentDictionary.ContainsKey(pinyin)) return;
            {
                var word = fastContentDictionary[pinyin];

                if (word != null)
                {
                    foreach (var temp in word) words.Insert(0, new FastContentStructure(temp));
                }
            }
        }


        /// <summary>
        /// Ends the undo history when no pinyin is typed, and leaves association mode, before the
        /// base handles enter.
        /// </summary>
        public override void inputEnter()
        {
            endHistoryWithoutPinyin();
            if (associateContent != null) showFunctionBoard();
            base.inputEnter();
        }

        /// <summary>
        /// With pinyin typed, delete removes from the vector. With neither pinyin nor association,
        /// it ends the undo history and deletes text. While association is shown, the first delete
        /// only leaves that mode.
        /// </summary>
        public override void inputDelete()
        {
            if (handler.isHavingPinYins())
            {
                handler.getPinYinOrBiHuaVectors().delete();
                checkIsHavePinYins();
                return;
            }

            if (associateContent == null)
            {
                handler.getPinYinOrBiHuaVectors().clearHistory();
                base.inputDelete();
                return;
            }

            showFunctionBoard();
        }

        /// <summary>
        /// The base gets the first chance at the word; if it handles it, nothing below runs.
        /// </summary>
        public override async Task<bool> inputWord(WordStructure word)
        {
            if (await base.inputWord(word))
            {
                return true;
            }

            var inputWord = word.getShowWord();
            inputText(inputWord);
            InputStatistician.Instance.statistic(inputWord.Length);
            showChineseBoard();

            wordOperater.refreshWordFrequency(word);

            // No pinyin means an association or fast-content word. It is typed and recorded for
            // association, but no frequency or phrase learning happens.
            if (!handler.isHavingPinYins())
            {
                showFunctionBoard();
                return true;
            }

            wordOperater.update(word);
            // One syllable per character is taken from the head, so a two-character word removes
            // two syllables and the rest stay for the next commit.
            handler.getPinYinOrBiHuaVectors().removeFromHead(inputWord.Length);
            // isHaving tells creatWord whether to keep collecting parts or to build the phrase
            // now.
            var isHaving = await checkIsHavePinYins(true);
            await wordOperater.creatWord(word, isHaving);
            if (!isHaving)
            {
                // Once the input is fully committed, the database transaction check runs off the
                // input thread.
                SHTaskFactory.RunInMultiThread(() => ChineseWordsSQliteLayer.Instance.checkTransaction());
            }

            return true;
        }

        public override void inputBiHua(IHasContent lastButton)
        {
            // Null or empty content is ignored.
            if (lastButton.getContent()== null || lastButton.getContent().Equals(""))
            {
                return;
            }

            handler.inputBiHuaStruture(BiHuaInformation.getRightBiHuaStructure(lastButton.getContent()));
        }

        public override async Task wordUpToHead(WordStructure word)
        {
            await wordOperater.upToHead(word);
            putWordsToPool();
        }

        public override void deleteWord(WordStructure word)
        {
            // Single-character words are never deleted.
            if (word.getWord().Length == 1)
            {
                return;
            }

            wordOperater.delete(word);
            putWordsToPool();
        }

        /// <summary>
        /// Refreshes the candidates at the size now shown: all of them after openMore, some of them
        /// otherwise.
        /// </summary>
        private void putWordsToPool()
        {
            if (isShowingAll)
            {
                handler.putAllWordsToPool();
            }
            else
            {
                handler.putSomeWordsToPool();
            }
        }

        /// <summary>
        /// popFromHistory gives the number of characters the last commit typed. That many are
        /// deleted, the last queued phrase part is dropped, and the candidates are rebuilt. A count
        /// of zero does nothing.
        /// </summary>
        public override void backUp()
        {
            var amount = handler.getPinYinOrBiHuaVectors().popFromHistory();
            if (amount > 0)
            {
                wordOperater.popWordWaitBeCreated();
                var count = amount;
                while (count-- > 0) base.inputDelete();
                checkIsHavePinYins();
            }
        }

        /*
         * 显示功能面板
         */
        public override void showFunctionBoard()
        {
            // Besides showing the board, leaves association mode and resets the state held by
            // LexiconLib, ProbabilityLib and BraraNoConnetionFactory.
            base.showFunctionBoard();
            associateContent = null;
            LexiconLib.Instance.clear();
            ProbabilityLib.ClearKnowWeights();
            BraraNoConnetionFactory.ReSetAllConnection();
            ProbabilityLib.Instance.Clear();
        }

        /**
     * 如果有拼音的话，就放置拼音，并返回true
     */
        private async Task<bool> checkIsHavePinYins(bool isAssociate = false)
        {
            // Returns true after refreshing the candidates while pinyin remains. Otherwise it
            // shows the association board only when isAssociate is set and the
            // IS_CHINESE_ASSOCIATE setting is on; in every other case it shows the function board.
            if (handler.isHavingPinYins())
            {
                await handler.putSomeWordsToPool();
                return true;
            }

            if (isAssociate && getAppSet().getBoolean("IS_CHINESE_ASSOCIATE"))
            {
                showChineseAssociateBoard();
            }
            else
            {
                showFunctionBoard();
            }

            return false;
        }

        public override void choicePinyin(IPinyinOrBiHua pinyin)
        {
            handler.getPinYinOrBiHuaVectors().choicePinyin(pinyin);
            handler.putSomeWordsToPool();
            showChineseBoard();
        }

        /// <summary>
        /// Space commits the first candidate while pinyin is typed. While association is shown, it
        /// commits the first association word if IS_USING_SPACE_SEND_WORD is on, or leaves
        /// association if that setting is off. Anything not committed falls through to a real
        /// space.
        /// </summary>
        public override void inputSpace()
        {
            if (handler.isHavingPinYins() && wordOperater.inputFirstWord(this))
            {
                return;
            }

            if (associateContent != null)
            {
                if (AppSet.Instance.getBoolean("IS_USING_SPACE_SEND_WORD"))
                {
                    if (wordOperater.inputFirstWord(this))
                    {
                        return;
                    }
                }
                else
                {
                    showFunctionBoard();
                }
            }

            // Also reached when the setting is on but no association word exists; associateContent
            // then stays set.
            endHistoryWithoutPinyin();
            base.inputSpace();
        }

        public override void openNumberKeyBoard(Action a)
        {
            handler.clearInputInfo();
            base.openNumberKeyBoard(a);
        }

        /// <summary>
        /// Shows all candidates while pinyin is typed, and all association words only when the
        /// function area is in association state. Otherwise it defers to the base.
        /// </summary>
        public override async void openMore()
        {
            if (handler.isHavingPinYins())
            {
                handler.putAllWordsToPool();
            }
            else if (associateContent != null && functionAreaState == FunctionAreaState.Associate)
            {
                await showAllAssociateWord();
            }
            else
            {
                base.openMore();
            }
        }

        /// <summary>
        /// While association is shown, the short association list is rebuilt, and base.closeMore
        /// still runs afterwards.
        /// </summary>
        public override void closeMore()
        {
            if (handler.isHavingPinYins())
            {
                handler.putSomeWordsToPool();
                showChineseBoard();
                return;
            }

            if (associateContent != null)
            {
                showChineseBoard();
                showSomeAssociateWord(associateContent);
            }

            base.closeMore();
        }

        /// <summary>
        /// Unlike showSomeWord, this stores the list even when it is empty.
        /// </summary>
        public override void showAllWord(List<WordStructure> words)
        {
            this.wordOperater.RecentWords = words;
            base.showAllWord(words);
        }

        /// <summary>
        /// Commits the raw pinyin letters instead of a candidate. Returns false when no pinyin is
        /// typed, so the caller can handle the key.
        /// </summary>
        private bool inputLetter(Func<string> func)
        {
            if (!handler.isHavingPinYins())
            {
                return false;
            }

            var str = func();
            handler.getPinYinOrBiHuaVectors().removeFromHead(str.Length);
            base.inputText(str);
            showFunctionBoard();
            return true;
        }

        public override bool inputUppercaseLetter()
        {
            return inputLetter(() => handler.getPinYinOrBiHuaVectors().toStringWithoutFormat().ToUpper());
        }

        public override bool inputLowercaseLetter()
        {
            return inputLetter(() => handler.getPinYinOrBiHuaVectors().toStringWithoutFormat());
        }

        public override void inputText(string content)
        {
            endHistoryWithoutPinyin();
            base.inputText(content);
        }

        /// <summary>
        /// Text, a space, an enter or a delete that reaches the field while no pinyin is typed
        /// ends the undo history, so undo never deletes text that a commit did not put there.
        /// </summary>
        private void endHistoryWithoutPinyin()
        {
            if (handler != null && !handler.isHavingPinYins())
            {
                handler.getPinYinOrBiHuaVectors().clearHistory();
            }
        }

        /// <summary>
        /// A symbol typed over pinyin first commits the first candidate; typed over association, it
        /// leaves that mode.
        /// </summary>
        public override void inputSymbol(IHasContent content)
        {
            if (handler.isHavingPinYins())
            {
                wordOperater.inputFirstWord(this);
            }
            else if (associateContent != null)
            {
                showFunctionBoard();
            }

            base.inputSymbol(content);
        }

        /// <summary>
        /// Rebuilds the fast-content table on a background task each time the keyboard shows.
        /// </summary>
        public override async void onShowKeyboard()
        {
            base.onShowKeyboard();
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    // Built apart and swapped in whole, so the input thread never reads a table that
                    // is being changed.
                    var dictionary = new Dictionary<string, List<string>>();
                    var layer = new ContentSQLiteLayer<FastContent>();
                    var words = await layer.getAllWords();
               
                    foreach (var temp in words)
                    {
                        // Row text is split on "=>": the first part is the pinyin key and the rest
                        // is joined again. So "nh=>a=>b" stores "a=>b" under "nh", and a row
                        // without "=>" stores an empty string.
                        var strArr = Regex.Split(temp.Word, "=>");
                        var pinyin = strArr[0];
                        if (!dictionary.ContainsKey(pinyin))
                        {
                            dictionary[pinyin] = new List<string>();
                        }

                        var sb = new StringBuilder();
                        for (var i = 1; i < strArr.Length; i++)
                        {
                            sb.Append(strArr[i]);
                            if (i != (strArr.Length - 1)) sb.Append("=>");
                        }

                        // Inserting at 0 reverses the row order; addFastContent reverses it back.
                        dictionary[pinyin].Insert(0, sb.ToString());
                    }
                    fastContentDictionary = dictionary;
                }
                catch (Exception e)
                {
                    ErrorReporter.Report(e);
                }
            });
        }

        public override void onDismissKeyboard()
        {
            base.onDismissKeyboard();
            handler?.clearInputInfo();
        }

        /// <summary>
        /// Clearing typed pinyin also drops the queued phrase parts and resets the boards before
        /// the base clears its content.
        /// </summary>
        public override void clearInputContent()
        {
            if (handler.isHavingPinYins())
            {
                // Clearing is not a commit, so it is not recorded for undo.
                handler.getPinYinOrBiHuaVectors().clear();
                showFunctionBoard();
                showChineseBoard();
                wordOperater.ClearWaitBeCreated();
            }

            base.clearInputContent();
        }

        public override void clear()
        {
            base.clear();
            handler?.clearInputInfo();
        }

        public override async Task<bool> showSomeAssociateWord(string content)
        {
            // The content argument is replaced by the visible text of the last committed word, or
            // by "我" when no word has been committed.
            associateContent = this.wordOperater.RecentWord?.getWordAfterHide();
            associateContent = associateContent ?? "我";
            // If the base shows the association, the local query and the library resets below are
            // skipped.
            if (await base.showSomeAssociateWord(associateContent))
            {
                return true;
            }

            var sqlCommander = new AssociateSQLCommander(associateContent);
            {
                var layer = new ChineseAssociateWordsSQLiteLayer();
                var result = await layer.getSomeWordsAsync(sqlCommander);
                var words = prepareAssociateWord(result, layer);
                showSomeWord(words);
                // Association words are shown, so "more" shows all of them.
                if (words.Count > 0)
                {
                    functionAreaState = FunctionAreaState.Associate;
                }
            }

            // The same library resets as in showFunctionBoard, run after the association words are
            // shown.
            ProbabilityLib.ClearKnowWeights();
            LexiconLib.Instance.clear();
            BraraNoConnetionFactory.ReSetAllConnection();
            ProbabilityLib.Instance.Clear();

            return true;
        }

        /// <summary>
        /// For each word, hides the longest proper prefix that the association source ends with.
        /// Example: source 中国 and word 国家 test length 1; 国 matches, so 1 character is hidden and 家
        /// is shown. Duplicates by shown text are then removed.
        /// </summary>
        private List<WordStructure> prepareAssociateWord(List<WordStructure> list,
            ChineseAssociateWordsSQLiteLayer layer)
        {
            foreach (var word in list)
            {
                var cur = word.getWord().Length;
                while ((--cur) > 0)
                {
                    if (associateContent.EndsWith(word.getWord().Substring(0, cur), StringComparison.Ordinal))
                    {
                        word.setHideNumber(cur);
                        break;
                    }
                }
            }

            // FindIndex returns the first position of each shown text, so only first occurrences
            // pass.
            return list.Where((word, index) => list.FindIndex(i => i.getShowWord().Equals(word.getShowWord())) == index).ToList();
        }

        /// <summary>
        /// Shows every association word for the same source, prepared the same way as the short
        /// list.
        /// </summary>
        private async Task showAllAssociateWord()
        {
            var sqlCommander = new AssociateSQLCommander(associateContent);
            {
                var layer = new ChineseAssociateWordsSQLiteLayer();
                var result = await layer.getAllWords(sqlCommander);
                showAllWord(prepareAssociateWord(result, layer));
            }
        }

        public override bool isHasInputCode()
        {
            // True only while the handler holds pinyin.
            return handler.isHavingPinYins();
        }
    }
}
