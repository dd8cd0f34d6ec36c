/*
 * The abstract contract for a keyboard core handler. It gathers message display, text input
 * actions, board switching, layout refresh, timed callbacks and device and keyboard size queries
 * into one type, so a shared handler and a platform handler can stand in for each other. Every
 * member except OnRotate is abstract, and each subclass decides whether to act itself or forward
 * the call to another handler.
 */
using System;
using System.Collections.Generic;

namespace FenroRa
{
    public abstract class BaseCoreHandler : IIMEInteractionable, IDealShow,  IOperation, IRefresh,
        IGetAppSet, IGetThreadID,IDeviceInfo,IKeyboardSizeInfo
    {
        #region pop message

        public abstract void showDebugMessage(String str);

        public abstract void showMessage(string str);

        public abstract void dismissMessage();
        #endregion

        #region input action

        public abstract void dismissKeyboard();

        public abstract void inputDelete();

        public abstract void inputEnter();

        public abstract void inputSpace();

        public abstract void inputText(string content);

        public abstract void nextKeyBoard();

        #endregion


        #region show something
        public abstract  void refreshBoard(List<WordStructure> list);

        public abstract void openNumberKeyBoard(Action a);

        public abstract void showChineseBoard();

        public abstract void showPinyin(CurrentPinYinInfo pinyins);

        public abstract void showSomeWord(List<WordStructure> words);

        public abstract void showAllWord(List<WordStructure> words);

        public abstract void showSymbolBoard();

        public abstract void showFunctionBoard();

        public abstract void showAsk(WordStructure word);

        public abstract void showEmotionBoard();

        public abstract void showEmojiBoard();

        public abstract void showSetBoard();
        #endregion

        #region refesh
        public abstract void refreshBoardHeight(int height);

        public abstract void refreshBoardLeft(int left);

        public abstract void refreshBoardRight(int right);

        public abstract void refreshBoardDown(int down);

        public abstract void refreshFontSize(int size);
        public abstract void refreshBrushSize(int size);
        #endregion

        public abstract void showInputSatistic();

        public abstract void showEnglishBoard(bool isBuffer);

        public abstract void adjustTextPosition(int offset);

        public abstract void onShowKeyboard();

        public abstract IAppSet getAppSet();

        public abstract void showChineseAssociateBoard();

        public abstract void onDismissKeyboard();

        /// <summary>
        /// This is the only non-abstract member: an empty default, so a subclass overrides it only
        /// when it must react to rotation.
        /// </summary>
        public virtual void OnRotate()
        {
           
        }

        public abstract long getCurrentThreadID();

        /// <summary>
        /// Takes the callback to run together with a start value and a duration value; how they are
        /// scheduled is left to the subclass.
        /// </summary>
        public abstract void beginAuto(Action a, long start, long dultime);

        public abstract void stopAuto();
        #region device info

        public abstract bool isProtrait();

        public abstract int getScreenWidth();

        public abstract int getScreenHeight();

        #endregion
        #region keyboard size
        public abstract int getKeyboardHeight();

        public abstract  int getKeyboardOriginHeight();

        public abstract int getKeyboardWidth();
        public abstract void showCommonContentBoard();
        #endregion
    }
}
