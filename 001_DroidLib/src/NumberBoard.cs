/*
 * Numeric keypad. NumberBoardFactory places three side-by-side columns weighted 1:3:1 across the
 * width. The first column stacks a symbol grid over a return key (3:1 in height), the middle holds
 * the digit grid, and the last stacks equals, space, delete and enter at equal heights. Digits and
 * symbols type their own text through SymbolButton, while space and enter go to the input core.
 * The return key runs whatever action the owner stored in ReturnAction.
 */
using System;

using Android.Content;
using Android.Views;
using FenroRa;
using Android.Widget;

namespace DroidLib
{
    public class NumberBoard : SHLayout
    {
        /// <summary>
        /// Set by the owner after getBoard. While it is null, the return key does nothing.
        /// </summary>
        private Action action;

        public NumberBoard(Context context) : base(context)
        {
        }

        public Action ReturnAction { get => action; set => action = value; }
    }
    public class NumberBoardFactory
    {
        public NumberBoardFactory()
        {
        }

        /// <summary>
        /// The context must implement IThemable; its theme is given to the equals key.
        /// </summary>
        public NumberBoard getBoard(Context context)
        {
            var theme = (context as IThemable).getTheme();
            var f = new Func<SymbolButton>(() =>
            {
                var button = new SymbolButton(context);
                return button;
            });


            var right = BraraNoUIViewExtention.toGrid(NumberBoardInfo.LeftLittleSymbol, f, context);


            var fs = new Func<SymbolButton>(() =>
            {
                var button = new SymbolButton(context);
                button.BackgroundItem = ThemePictureItem.NUMBER_BUTTON_BACKGROUND;
                return button;
            });
            // Same button type as the symbol grid, but with the number-key background.
            var left = BraraNoUIViewExtention.toGrid(NumberBoardInfo.Numbers, fs, context);

            var enter = new OperateButton(context);
            enter.IconItem = ThemePictureItem.RETURN_BUTTON;

            var equal = new SymbolButton("=", context);
            equal.Theme = theme;
            var space = new OperateButton(context);
            space.IconItem = ThemePictureItem.SPACE_BUTTON;
            var delete = new DeleteButtonFactory().get(context);


            var sentence = new OperateButton(context);
            sentence.IconItem = ThemePictureItem.ENTER_BUTTON;


            // The return key is a child of the top layout, which is a child of the board, so two
            // Parent steps reach the NumberBoard. If that nesting changes, the cast yields null
            // and the click is ignored. Exceptions are reported rather than escaping the touch
            // handler.
            enter.clickInside = (SHButton sender) =>
            {
                try
                {
                    var numberBoard = sender.Parent.Parent as NumberBoard;
                    numberBoard?.ReturnAction?.Invoke();


                }
                catch (Exception e)
                {
                    FenroRa.ErrorReporter.Report(e);
                }

            };
            space.clickInside = (SHButton sender) =>
            {
                CrossIMECoreHandler.Instance.inputSpace();
            };
            sentence.clickInside = (SHButton sender) =>
            {
                CrossIMECoreHandler.Instance.inputEnter();
            };

            var board = new NumberBoard(context);


            var top = new SHLayout(context);
            // Stacked vertically: the symbol grid takes the upper 3/4 of the column and the return
            // key the lower 1/4.
            top.addSHLayoutRowByWeight(new ISHLayout[] { right, enter }, new double[] { 3, 1 });




            var bottom = new SHLayout(context);
            bottom.addSHLayoutRowAverage(equal, space, delete, sentence);

            // These are horizontal weights: the first and last columns each take 1/5 of the width
            // and the digits take 3/5.
            board.addSHLayoutLineByWeight(new ISHLayout[] { top, left, bottom }, new double[] { 1, 3, 1 });
            return board;
        }
    }
}
