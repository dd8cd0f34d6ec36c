/*
 * Builds an English letter keyboard: three rows of letter keys, a shift key, a delete key and a
 * bottom row of operation keys, each placed by fractional layout rates. The static islow flag
 * decides which letter sets the constructor loads. The constructor picks the rows before calling
 * initView, so the shift key's toggle only shows on a board built after the toggle. Every key
 * press is forwarded to the CrossIMECoreHandler singleton.
 */
using Android.Content;
using Android.Views;
using FenroRa;
using System;
using Xamarin.Controls;

namespace DroidLib
{
    public class EnglishBoard : SHLayout
    {
        /// <summary>
        /// True selects the firstLine/secondLine/thirdLine sets and false the ...Up sets. Because
        /// it is static, every EnglishBoard shares it and it keeps its value after this board is
        /// discarded.
        /// </summary>
        public static bool islow = true;

        /// <summary>
        /// These initializers are the islow == true case. The constructor may overwrite them, and
        /// it does so before initView reads them.
        /// </summary>
        string[] first = EnglishBoardInfo.firstLine;
        string[] second = EnglishBoardInfo.secondLine;
        string[] third = EnglishBoardInfo.thirdLine;
        public EnglishBoard(Context context) : base(context)
        {
            if (!islow)
            {
                first = EnglishBoardInfo.firstLineUp;
                second = EnglishBoardInfo.secondLineUp;
                third = EnglishBoardInfo.thirdLineUp;
            }
            initView();

        }
        void initView()
        {
            // The context must implement IThemable and return a Theme_Droid. That one theme object
            // goes to every letter key and to both symbol keys in the bottom row.
            var theme = ((this.Context as IThemable).getTheme() as Theme_Droid);
            // toLine receives a factory, so each call creates a fresh EnglishInputButton carrying
            // the shared theme.
            Func<EnglishInputButton> constructorForEnglishInputButton = () => { var button = new EnglishInputButton(this.Context); button.Theme = theme; return button; };
            var line1 = first.toLine(constructorForEnglishInputButton, this.Context);
            var line2 = second.toLine(constructorForEnglishInputButton, this.Context);
            var line3 = third.toLine(constructorForEnglishInputButton, this.Context);
            var shiftButton = new SHButton(this.Context);
            shiftButton.IconItem = ThemePictureItem.SHIFT_BUTTON;
            shiftButton.BackgroundItem = ThemePictureItem.OPERATE_BUTTON_BACKGROUND;
            shiftButton.playSound = () => { SHBehavior.Instance.playSound(1156u); };
            var deleteButton = new DeleteButtonFactory().get(this.Context);
            var bottomLine = getBottomLine(theme);
            this.AddView(line1);
            // The arguments are rates of the board in the order x, y, width, height. Each of the
            // four rows is a quarter of the height, at y = 0, 0.25, 0.5 and 0.75.
            line1.GetLayoutParament().set(0, 0, 1, 0.25);
            this.AddView(line2);
            // The second row is inset by 0.05 on each side, so it spans 0.05 to 0.95.
            line2.GetLayoutParament().set(0.05, 0.25, 0.9, 0.25);
            this.AddView(shiftButton);
            shiftButton.GetLayoutParament().set(0, 0.5, 0.1, 0.25);
            this.AddView(line3);
            // The third row splits three ways: shift covers 0 to 0.1, letters 0.1 to 0.8 and
            // delete 0.8 to 1.0.
            line3.GetLayoutParament().set(0.1, 0.5, 0.7, 0.25);
            this.AddView(deleteButton);
            deleteButton.GetLayoutParament().set(0.8, 0.5, 0.2, 0.25);
            this.AddView(bottomLine);
            bottomLine.GetLayoutParament().set(0, 0.75, 1, 0.25);
            shiftButton.clickInside = (sender) =>
            {
                // This flips the shared flag and then asks the handler to show the English board
                // with isBuffer false.
                islow = !islow;
                CrossIMECoreHandler.Instance.showEnglishBoard(isBuffer:false);
            };
        }
        SHLayout getBottomLine(Theme_Droid theme)
        {
            var line = new SHLayout(this.Context);
            var numberBoardButton = new OperateButton(this.Context);
            numberBoardButton.IconItem = ThemePictureItem.NUMBER_BOARD_BUTTON;
            numberBoardButton.BackgroundItem = ThemePictureItem.OPEN_NUMBER_BOARD_BUTTON_BACKGROUND;
            var symbol1 = new SymbolButton(",", this.Context);
            symbol1.Theme = theme;
            var spaceButton = new OperateButton(this.Context);
            spaceButton.IconItem = ThemePictureItem.SPACE_BUTTON;
            spaceButton.BackgroundItem = ThemePictureItem.SPACE_BUTTON_BACKGROUND;
            var symbol2 = new SymbolButton(".", this.Context);
            symbol2.Theme = theme;
            var enterButton = new OperateButton(this.Context);
            enterButton.IconItem = ThemePictureItem.ENTER_BUTTON;
            enterButton.BackgroundItem = ThemePictureItem.ENTER_BUTTON_BACKGROUND;
            // The weights sum to 10, so the number key gets 20%, each symbol 10%, space 40% and
            // enter 20% of the row width.
            line.addSHLayoutLineByWeight(new ISHLayout[] { numberBoardButton, symbol1, spaceButton, symbol2, enterButton }, new double[] { 2, 1, 4, 1, 2 });
            numberBoardButton.clickInside = (e) => {
                // The handler's own showEnglishBoard method is passed as a delegate to
                // openNumberKeyBoard.
                CrossIMECoreHandler.Instance.openNumberKeyBoard(CrossIMECoreHandler.Instance.showEnglishBoard);
            };
            spaceButton.clickInside = (obj) => {
                CrossIMECoreHandler.Instance.inputSpace();
            };
            // A left swipe on space moves the text position by -1 and a right swipe by +1. Any
            // other direction does nothing.
            spaceButton.swipAction = (SHButton sender, Diretion diretion) => {
                if (diretion == Diretion.Left)
                {
                    CrossIMECoreHandler.Instance.adjustTextPosition(-1);                    
                }
                else if (diretion == Diretion.Right)
                {
                    CrossIMECoreHandler.Instance.adjustTextPosition(1);
                }
            };
            enterButton.clickInside = (obj) => {
                CrossIMECoreHandler.Instance.inputEnter();
            };
            // Dragging from the enter key out to its left calls backUp instead of inputting enter.
            enterButton.dragOutsideToLeft = (obj) => {
                CrossIMECoreHandler.Instance.backUp();
            };
            return line;
        }
    }
}
