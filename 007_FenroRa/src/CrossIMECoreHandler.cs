/*
 * A shared keyboard core that sits in front of a platform handler. Most display and input calls
 * are forwarded to PlatformCoreHandler and do nothing while it is null. On top of that it runs
 * English word association: inputLetter commits each letter and collects ASCII letters in the
 * letters buffer, and showSomeEnglish or openMore query EnglishSQLiteLayer for that prefix.
 * Candidates go through showSomeWord or showAllWord, which record recentWords and
 * functionAreaState. Delete, space, enter and showFunctionBoard shrink or reset the buffer, and
 * Chinese input stays abstract for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace FenroRa
{
    public abstract class CrossIMECoreHandler : BaseCoreHandler, IDealInput, IDealEnglishInput,
        IDealChineseInput, IEasyOperation, ILongPressOperation, IDisposable, IClearable, IBooleanInformationable
    {
        public BaseCoreHandler PlatformCoreHandler { get; set; }

        static CrossIMECoreHandler instance;

        public static Func<CrossIMECoreHandler> initCoreHandler;

        /// <summary>
        /// Created on first read through initCoreHandler; while that delegate is null, the getter
        /// returns null and tries again on the next read. The setter replaces the instance
        /// outright.
        /// </summary>
        public static CrossIMECoreHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = initCoreHandler?.Invoke();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// The last list shown by showSomeWord or showAllWord, which both skip empty lists;
        /// inputFirstWord commits its first entry.
        /// </summary>
        protected List<WordStructure> recentWords;

        protected bool isShowingAll = false;

        /// <summary>
        /// Set to FuncBoardShowing by showFunctionBoard, to ShowWordShowing by showSomeWord and to
        /// CloseMoreShowing by showAllWord.
        /// </summary>
        protected FunctionAreaState functionAreaState = FunctionAreaState.FuncBoardShowing;

        /// <summary>
        /// Holds the English letters typed since the last reset. They are already in the text, so
        /// the buffer only drives association and decides which suffix inputWord adds.
        /// </summary>
        StringBuilder letters = new StringBuilder();
        /// <summary>
        /// Leaving the full list restores the English board and the short candidate list while a
        /// prefix is still pending; showSomeEnglish is not awaited, so the candidates arrive after
        /// this method returns.
        /// </summary>
        public virtual void closeMore()
        {
            if (letters.Length > 0)
            {
                showEnglishBoard();
                showSomeEnglish();
            }
        }

        public virtual async Task<bool> inputWord(WordStructure word)
        {
            if (word is EnglishStructrue)
            {
                // Only the untyped tail is committed: with letters "hel" and the word "hello",
                // Substring(3) inputs "lo". The buffer is not cleared here.
                inputText(word.getWord().Substring(letters.Length));
                return true;
            }
            // Returning false lets an overriding subclass handle words that are not English.
            return false;
        }

    

        public virtual void choicePinyin(IPinyinOrBiHua p)
        {

        }

        public virtual void deletePinyin(IPinyinOrBiHua pinyin)
        {

        }




        public override void dismissMessage()
        {
            PlatformCoreHandler?.dismissMessage();
        }
        public override void showMessage(string v)
        {
            PlatformCoreHandler?.showMessage(v);
        }


        public virtual void Dispose()
        {
            // Detaches the platform handler. Afterwards the void forwarders do nothing, while the
            // size and device queries need a new handler.
            PlatformCoreHandler = null;
        }

        public abstract void input(IHasKeyInfo info);
        public abstract void inputBiHua(IHasContent lastButton);
        public abstract bool inputLowercaseLetter();

        public abstract bool inputUppercaseLetter();

        public override void showSomeWord(List<WordStructure> words)
        {
            // A null list is ignored. An empty list returns to the function board only when no
            // input code is pending, so the candidate area stays while the user is still
            // composing.
            if (words == null)
            {
                return;
            }
            if (words.Count == 0)
            {

                if (!isHasInputCode())
                {
                    showFunctionBoard();
                }
                return;
            }
            // Subclasses see the list through addContent before it is stored and shown.
            addContent(words);

            isShowingAll = false;
            functionAreaState = FunctionAreaState.ShowWordShowing;
            recentWords = words;
            PlatformCoreHandler?.showSomeWord(words);
        }

        public override void showAllWord(List<WordStructure> words)
        {
            // Unlike in showSomeWord, an empty list changes nothing here, so the current area
            // stays as it is.
            if (words == null || words.Count == 0)
            {
                return;
            }

            addContent(words);

            isShowingAll = true;
            functionAreaState = FunctionAreaState.CloseMoreShowing;
            recentWords = words;
            PlatformCoreHandler?.showAllWord(words);
        }

        /// <summary>
        /// 加入内容
        /// </summary>
        /// <param name="words"></param>
        protected virtual void addContent(List<WordStructure> words)
        {
        }

        public void showAllWordDelegate(List<WordStructure> words)
        {
            // Null becomes an empty list, which showAllWord then ignores, so a null result leaves
            // the board unchanged.
            words = words ?? new List<WordStructure>();
            this.showAllWord(words);
        }

        public virtual async void openMore()
        {
            if (letters.Length > 0)
            {
                var layer = new EnglishSQLiteLayer();
                var selecter = new EnglishSQLCommander(letters.ToString());
                // The prefix is read before the await, so the list matches the letters at request
                // time even if more letters are typed in the meantime.
                string prefix = letters.ToString();
                var temp = await layer.getAllWords(selecter, null);

                List<WordStructure> list = prepareEnglish(prefix, temp);
                showAllWord(list);
            }
        }



        public virtual void clear()
        {
            // Resets only the buffer; nothing on screen changes.
            letters.Length = 0;

        }

        public virtual void clearInputContent()
        {
            // showFunctionBoard empties the buffer, and then the English letter board is brought
            // back.
            if (letters.Length > 0)
            {
                showFunctionBoard();
                showEnglishBoard();
            }
        }

        public virtual void inputSymbol(IHasContent content)
        {
            inputText(content.getContent());
        }



        /// <summary>
        /// The function board is shown through this handler, so the English prefix typed so far
        /// ends here too.
        /// </summary>
        public override void openNumberKeyBoard(Action a)
        {
            showFunctionBoard();
            PlatformCoreHandler?.openNumberKeyBoard(a);
        }

        public override void dismissKeyboard()
        {
            PlatformCoreHandler?.dismissKeyboard();
        }

        public override void nextKeyBoard()
        {
            PlatformCoreHandler?.nextKeyBoard();
        }

        public override void showChineseBoard()
        {
            try
            {
                PlatformCoreHandler?.showChineseBoard();
            }
            catch (Exception e1)
            {
                ErrorReporter.Report(e1);
            }
        }

        public void showEnglishBoard()
        {
            this.showEnglishBoard(true);
        }

        public override void showEnglishBoard(bool isBuffer)
        {
            try
            {
                PlatformCoreHandler?.showEnglishBoard(isBuffer);
            }
            catch (Exception e1)
            {
                ErrorReporter.Report(e1);
            }
        }

        public override void adjustTextPosition(int offset)
        {
            if (PlatformCoreHandler != null)
            {
                PlatformCoreHandler.adjustTextPosition(offset);
            }
        }

        public override void inputText(string content)
        {
            if (PlatformCoreHandler != null)
            {
                PlatformCoreHandler.inputText(content);

                //auto add symbol 
                if (SymbolsInfo.IsSymmetrySymbol(content))
                {
                    // After a symbol that SymbolsInfo reports as symmetric, the caret moves back
                    // one place, so it sits before the last character just committed.
                    PlatformCoreHandler.adjustTextPosition(-1);
                }
            }
        }



        public override void showAsk(WordStructure word)
        {
            if (PlatformCoreHandler != null)
            {
                PlatformCoreHandler.showAsk(word);
            }
        }

        public override void showEmotionBoard()
        {
            if (PlatformCoreHandler != null)
            {
                PlatformCoreHandler.showEmotionBoard();
            }
        }

        public override void refreshBoard(List<WordStructure> list)
        {
            if (PlatformCoreHandler != null)
            {
                PlatformCoreHandler.refreshBoard(list);
            }
        }

        public override void showEmojiBoard()
        {
            if (PlatformCoreHandler != null)
            {
                PlatformCoreHandler.showEmojiBoard();
            }
        }
        public override void showCommonContentBoard()
        {
           PlatformCoreHandler?.showCommonContentBoard();
        }

        public override void showFunctionBoard()
        {
            // An atomic increment of the shared ParameterPool.TaskId, done before any other step
            // of the board switch.
            Interlocked.Increment(ref ParameterPool.TaskId);
            functionAreaState = FunctionAreaState.FuncBoardShowing;

            // Any switch to the function board ends the English prefix, including switches made
            // through clearInputContent, inputDelete and openNumberKeyBoard.
            letters.Length = 0;

            if (PlatformCoreHandler != null)
            {

                PlatformCoreHandler.showFunctionBoard();

            }
        }

        public override void showSymbolBoard()
        {
            if (PlatformCoreHandler != null)
            {
                PlatformCoreHandler.showSymbolBoard();
            }
        }

        public override void showPinyin(CurrentPinYinInfo pinyins)
        {
            PlatformCoreHandler?.showPinyin(pinyins);
        }



        public override void inputEnter()
        {
            // When inputLowercaseLetter reports true, Enter is consumed and not forwarded.
            if (inputLowercaseLetter())
            {
                return;
            }
            if (letters.Length > 0)
            {
                clearInputContent();
            }
            PlatformCoreHandler?.inputEnter();
        }

        public override void inputSpace()
        {
            // With a prefix pending, the space is typed as text and the prefix ends, instead of
            // inputSpace being forwarded.
            if (letters.Length > 0)
            {
                inputText(" ");
                clearInputContent();
                return;
            }
            PlatformCoreHandler?.inputSpace();

        }





        public override void inputDelete()
        {
            // The buffer drops its last letter and the candidates follow: with "he", the list is
            // queried again for "h", and at zero letters the function and English boards return.
            // The delete is forwarded in every case, so the text loses the same character.
            if (letters.Length > 0)
            {
                letters.Length--;
                if (letters.Length > 0)
                {
                    showSomeEnglish();
                }
                else
                {
                    showFunctionBoard();
                    showEnglishBoard();
                }
            }
            
            PlatformCoreHandler?.inputDelete();
        }



        public override void showSetBoard()
        {
            PlatformCoreHandler?.showSetBoard();
        }



        public override void refreshBoardHeight(int height)
        {
            PlatformCoreHandler?.refreshBoardHeight(height);
        }

        public override void refreshBoardLeft(int left)
        {
            PlatformCoreHandler?.refreshBoardLeft(left);
        }

        public override void refreshBoardDown(int down)
        {
            PlatformCoreHandler?.refreshBoardDown(down);
        }

        public override void refreshBoardRight(int right)
        {
            PlatformCoreHandler?.refreshBoardRight(right);
        }

        public override void refreshFontSize(int size)
        {
            PlatformCoreHandler?.refreshFontSize(size);
        }

        public override void refreshBrushSize(int size)
        {
            PlatformCoreHandler?.refreshBrushSize(size);
        }

        public override void showDebugMessage(string str)
        {
            PlatformCoreHandler?.showDebugMessage(str);
        }

        public override void showInputSatistic()
        {
            PlatformCoreHandler?.showInputSatistic();
        }

      

        public virtual async void inputLetter(string letter)
        {
            char lower= letter[0];
            inputText(letter);

            // The letter is typed even when association is off; in that case the buffer is simply
            // left untouched.
            if (!this.getAppSet().getBoolean("IS_ENGLISH_ASSOCIATE"))
            {
                return;
            }


            // Only the first character is tested. An ASCII letter extends the buffer, so "h" then
            // "e" gives "he"; anything else ends the prefix.
            if ((lower>='a'&&lower<='z') || (lower>='A'&&lower<='Z'))
            {
                letters.Append(letter);
                await this.showSomeEnglish();
            }
            else
            {

                this.clearInputContent();
            }



        }

        private async Task showSomeEnglish()
        {
            var layer = new EnglishSQLiteLayer();
            string prefix = letters.ToString();
            var selecter = new EnglishSQLCommander(prefix);

            List<WordStructure> temp = await layer.getSomeWordsAsync(selecter);


            List<WordStructure> list = prepareEnglish(prefix, temp);


            this.showSomeWord(list);
        }

        /// <summary>
        /// Each result is rebuilt as the prefix plus its part after prefix.Length, so the user's
        /// case is kept: prefix "He" and "hello" give "Hello". The prefix itself goes first, so
        /// exactly what was typed can also be chosen.
        /// </summary>
        private static List<WordStructure> prepareEnglish(string prefix, List<WordStructure> temp)
        {
            List<WordStructure> list = temp.Select<WordStructure, WordStructure>(p => new EnglishStructrue(prefix + p.getWord().Substring(prefix.Length))).ToList();

            list.Insert(0, new EnglishStructrue(prefix));
            return list;
        }
        public override IAppSet getAppSet()
        {
            // Returns null when no platform handler is attached.
            return PlatformCoreHandler?.getAppSet();
        }


        public override void showChineseAssociateBoard()
        {
            // The pinyin strip is cleared with null before the association board is shown.
            PlatformCoreHandler?.showPinyin(null);
            PlatformCoreHandler?.showChineseAssociateBoard();
        }

        public virtual async Task<bool> showSomeAssociateWord(string conent)
        {
            // Null or empty content ends association by returning to the function board and
            // reports true; other content returns false for subclasses to handle.
            if (conent == null || conent.Equals(""))
            {
                showFunctionBoard();
                return true;
            }

            return false;
        }


        public override void beginAuto(Action a, long start, long dultime)
        {
            PlatformCoreHandler?.beginAuto(a,start,dultime);
        }

        public override void stopAuto()
        {
            PlatformCoreHandler?.stopAuto();
        }

        public override long getCurrentThreadID()
        {
            // Returns 0 when no platform handler is attached.
            return PlatformCoreHandler?.getCurrentThreadID()??0;
        }
        public virtual bool inputFirstWord()
        {
            if (recentWords != null)
            {
                if (recentWords.Count > 0)
                {
                    // The word commits itself through inputBy with this handler. The method
                    // returns false when no list has been shown yet.
                    recentWords[0].inputBy(this);
                    return true;
                }
            }
            return false;
        }

        public abstract Task wordUpToHead(WordStructure word);
        public abstract bool isHasInputCode();
        public abstract void endChineseInput();
        public abstract void backUp();
        public abstract void deleteWord(WordStructure word);

        #region device info

        /// <summary>
        /// Unlike the forwarders above, these value queries require PlatformCoreHandler to be set.
        /// </summary>
        public override bool isProtrait()
        {
            return PlatformCoreHandler.isProtrait();
        }

        public override int getScreenWidth()
        {
            return PlatformCoreHandler.getScreenWidth();
        }

        public override int getScreenHeight()
        {
            return PlatformCoreHandler.getScreenHeight();
        }
        #endregion


        #region keyboard size
        public override int getKeyboardHeight()
        {
            return PlatformCoreHandler.getKeyboardHeight();
        }

        public override int getKeyboardOriginHeight()
        {
            return PlatformCoreHandler.getKeyboardOriginHeight();
        }

      

        public override int getKeyboardWidth()
        {
            return PlatformCoreHandler.getKeyboardWidth();
        }
        #endregion



        public override void onDismissKeyboard()
        {
            PlatformCoreHandler?.onDismissKeyboard();
        }

        public override void onShowKeyboard()
        {
            PlatformCoreHandler?.onShowKeyboard();
        }



        /// <summary>
        /// base.OnRotate is empty, so the rotation is simply passed on to the platform handler.
        /// </summary>
        public override void OnRotate()
        {
            base.OnRotate();
            PlatformCoreHandler?.OnRotate();
        }

        protected enum FunctionAreaState { FuncBoardShowing,ShowWordShowing,CloseMoreShowing,Associate}



    }
}
