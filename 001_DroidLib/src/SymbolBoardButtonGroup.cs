/*
 * Builds the function bar that switches between boards. A horizontal scroll strip holds seven
 * board buttons and sits between a logo button and a down button. The constructor adds nothing, so
 * init must be called before the bar has any children. Each button forwards to
 * CrossIMECoreHandler.Instance through a null-conditional call, which does nothing while no
 * instance exists. FunctionButton gives every bar button the same background.
 */
using Android.Content;
using FenroRa;
using System;
using Xamarin.Controls;
using Android.Views;
using Android.Widget;

namespace DroidLib
{
    public class FunctionBoard : SHFirstBiggstLayout
    {
        public FunctionBoard(Context context) : base(context)
        {

        }
        /// <summary>
        /// This stays null until init runs, which is why RequestLayout uses ?. on it.
        /// </summary>
        HorizontalScrollView scrollView;
        /// <summary>
        /// Children are added in this order: scroll strip, logo button, down button. No layout
        /// rates are set here, so their placement comes from the SHFirstBiggstLayout base.
        /// </summary>
        public void init()
        {
            scrollView = new SHHorizontalScrollView(this.Context);
            this.AddView(scrollView);
            var leftPointButton = new FunctionButton(this.Context);
            leftPointButton.IconItem = ThemePictureItem.LOGO_BUTTON;
            this.AddView(leftPointButton);
            var rightPointButton = new FunctionButton(this.Context);
            rightPointButton.IconItem = ThemePictureItem.DOWN_BUTTON;
            this.AddView(rightPointButton);
            initScrollView(scrollView);
            rightPointButton.clickInside = (e) => { CrossIMECoreHandler.Instance?.dismissKeyboard(); };
            leftPointButton.clickInside = (e) => { CrossIMECoreHandler.Instance?.showSetBoard(); };

        }
        /// <summary>
        /// A layout request is also passed on to the scroll strip once init has created it.
        /// </summary>
        public override void RequestLayout()
        {
            base.RequestLayout();
            scrollView?.RequestLayout();
        }
        void initScrollView(HorizontalScrollView scrollView)
        {
            var line = new SHLayout(this.Context);
            var chineseBoardButton = new FunctionButton(this.Context);
            chineseBoardButton.IconItem = ThemePictureItem.CHINESE_BOARD_BUTTON;
            var englishBoardButton = new FunctionButton(this.Context);
            englishBoardButton.IconItem = ThemePictureItem.ENGLISH_BOARD_BUTTON;
            var symbolBoardButton = new FunctionButton(this.Context);
            symbolBoardButton.IconItem = ThemePictureItem.SYMBOL_BOARD_BUTTON;
            var emotionBoardButton = new FunctionButton(this.Context);
            emotionBoardButton.IconItem = ThemePictureItem.SMILE_BOARD_BUTTON;
            var commonContentBoardButton = new FunctionButton(this.Context);
            commonContentBoardButton.IconItem = ThemePictureItem.COMMON_CONTENT_BOARD_BUTTON;
            var emojiBoardButton = new FunctionButton(this.Context);
            emojiBoardButton.IconItem = ThemePictureItem.EMOJI_BOARD_BUTTON;
            var nextKeyBoardButton = new FunctionButton(this.Context);
            nextKeyBoardButton.IconItem = ThemePictureItem.NEXT_KEYBOARD_BUTTON;
            // The seven buttons share one line equally. The line is then placed inside the scroll
            // view, which can scroll it horizontally.
            line.addSHLayoutLineAverage(chineseBoardButton, englishBoardButton, symbolBoardButton, emotionBoardButton, commonContentBoardButton, emojiBoardButton, nextKeyBoardButton);
            scrollView.AddView(line);
            // Each button maps to exactly one handler call. With a null handler instance, the ?.
            // makes the click a no-op.
            chineseBoardButton.clickInside = (e) => { CrossIMECoreHandler.Instance?.showChineseBoard(); };
            englishBoardButton.clickInside = (e) => { CrossIMECoreHandler.Instance?.showEnglishBoard(); };
            symbolBoardButton.clickInside = (e) => { CrossIMECoreHandler.Instance?.showSymbolBoard(); };
            emotionBoardButton.clickInside = (e) => { CrossIMECoreHandler.Instance?.showEmotionBoard(); };
            commonContentBoardButton.clickInside = (e) => { CrossIMECoreHandler.Instance?.showCommonContentBoard(); };
            emojiBoardButton.clickInside = (e) => { CrossIMECoreHandler.Instance?.showEmojiBoard(); };
            nextKeyBoardButton.clickInside = (e) => { CrossIMECoreHandler.Instance?.nextKeyBoard(); };
        }
    }
    public class FunctionButton : SHButton
    {
        public FunctionButton(Context context) : base(context)
        {
            this.BackgroundItem = ThemePictureItem.FACBUTTON_BACKGROUND;
        }
        /// <summary>
        /// This is the Xamarin.Android constructor for wrapping an existing Java instance from its
        /// JNI handle. It sets no background.
        /// </summary>
        public FunctionButton(IntPtr p, Android.Runtime.JniHandleOwnership tran) : base(p, tran)
        {

        }
    }
}
