/*
 * UI contract driven by the input logic. It shows candidate words and pinyin, switches among the
 * Chinese, English, symbol, function, emotion, common-content, emoji, associate and settings
 * boards, refreshes a visible board with new data, and shows or dismisses messages.
 */
using System.Collections.Generic;

namespace FenroRa
{
    public interface IDealShow
    {
        /// <summary>
        /// 当屏幕上的数量发生变化时调动的函数
        /// 通常是当屏幕上多余了字库上的数量
        /// 之前显示了2个词汇
        /// 之后往字库写入了新的词汇，因此
        /// 之前点击“更快打”可能能检索出3个词汇
        /// 那么此时就需要检索出数据库的数据进行替换
        /// </summary>
        /// <param name="words"></param>
        void showSomeWord(List<WordStructure> words);

        /// <summary>
        /// Takes the full candidate list, whereas showSomeWord replaces the words already on
        /// screen.
        /// </summary>
        void showAllWord(List<WordStructure> words);

        void showPinyin(CurrentPinYinInfo pinyins);

        void showChineseBoard();

        void showEnglishBoard(bool isBuffer);

        void showSymbolBoard();

        void showFunctionBoard();

        void showAsk(WordStructure word);

        void showEmotionBoard();

        void showCommonContentBoard();

        void showEmojiBoard();

        void showChineseAssociateBoard();

        /// <summary>
        /// 当界面正在显示着东西，且发生了改动
        /// 譬如词库发生了改动导致界面的数据需要随着改动
        /// </summary>
        /// <param name="list"></param>
        void refreshBoard(List<WordStructure> list);

        void showSetBoard();

        void showInputSatistic();

        /// <summary>
        /// Paired with dismissMessage, which hides the text again; showDebugMessage is a separate
        /// channel for debug text.
        /// </summary>
        void showMessage(string v);
        void dismissMessage();
        void showDebugMessage(string str);
    }
}
