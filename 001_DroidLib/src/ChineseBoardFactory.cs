/*
 * Builds the Chinese keyboard view. getView stacks a key grid made from
 * KeyFactory.Instance.KeyMatrix above a bottom line of operation keys, then adds a filter key and
 * a delete key on top of the grid. Every key's behaviour is wired here as a lambda that forwards
 * to CrossIMECoreHandler.Instance. Those calls go through the null-conditional operator, so they
 * do nothing until a handler instance exists. The protected virtual rate methods let a subclass
 * change the overlay key width and the space key weight without touching the wiring.
 */
using System;
using Android.Content;
using Android.InputMethodServices;
using Android.Text;
using Android.Views;
using Android.Widget;
using FenroRa;

namespace DroidLib
{
    public class ChineseBoardFactory
    {
        private Context context;

        public ChineseBoardFactory(Context context)
        {
            this.context = context;
        }


        /// <summary>
        /// The pathView is handed to the grid so that SHBoard can record and clear the finger's
        /// trail during a slide. A new set of views is built on every call.
        /// </summary>
        public View getView(PathView pathView)
        {
            var resturn = new ChineseBoard(context);
            var inputBoard = initChineseInputBoard();
            inputBoard.setPathView(pathView);
            var bottomLine = initBottomLine();

            var filerBoard = new FilterLittleBoardEnterButton(context);
            // Both overlay keys take their width from getWidthUnitRate(), which is 1/7 by default.
            filerBoard.GetLayoutParament().set(0, 0.6, getWidthUnitRate(), 0.2);
            var delete = new DeleteButtonFactory().get(context);
            // Dragging off the delete key toward the left clears the whole input content instead
            // of deleting one character.
            delete.dragOutsideToLeft = (SHButton obj) => CrossIMECoreHandler.Instance?.clearInputContent();
            // These are the same values the filter key gets, except that the first argument is 1 −
            // 1/7 = 6/7 instead of 0. With a width of 1/7 the two keys sit at opposite ends of the
            // same band.
            delete.GetLayoutParament().set(1 - getWidthUnitRate(), 0.6,
                getWidthUnitRate(), 0.2);

            resturn.addSHLayoutRowByWeight(new ISHLayout[] { inputBoard, bottomLine }, new double[] { 4, 1 });
            // The two overlay keys are added after the weighted rows. Android draws later children
            // on top, so these keys cover part of the grid.
            resturn.AddView(filerBoard);
            resturn.AddView(delete);
            return resturn;
        }

        /// <summary>
        /// This sets the width rate of the filter and delete overlay keys.
        /// </summary>
        protected virtual float getWidthUnitRate()
        {
            return 1.0f / 7f;
        }

        protected virtual float getHeightUnitRate()
        {
            return 0.25f;
        }

        /// <summary>
        /// Builds five keys in one line: number board, comma symbol board, space, full stop symbol
        /// board and enter. It then attaches their callbacks.
        /// </summary>
        private SHLayout initBottomLine()
        {
            SHLayout resturn = new SHLayout(context);
            OperateButton numberBoard = new OperateButton(context);
            numberBoard.IconItem = ThemePictureItem.NUMBER_BOARD_BUTTON;
            numberBoard.BackgroundItem = ThemePictureItem.OPEN_NUMBER_BOARD_BUTTON_BACKGROUND;
            SymbolLittleBoardEnterButton doudouFudouMoney = new SymbolLittleBoardEnterButton(() => SymbolLittleBoard.BOARD1, context);
            doudouFudouMoney.Text = "，";
            OperateButton space = new OperateButton(context);
            space.IconItem = ThemePictureItem.SPACE_BUTTON;
            space.BackgroundItem = ThemePictureItem.SPACE_BUTTON_BACKGROUND;
            SymbolLittleBoardEnterButton jujuJujiao = new SymbolLittleBoardEnterButton(() => SymbolLittleBoard.BOARD2, context);
            jujuJujiao.Text = "。";
            OperateButton enter = new OperateButton(context);
            enter.IconItem = ThemePictureItem.ENTER_BUTTON;
            enter.BackgroundItem = ThemePictureItem.ENTER_BUTTON_BACKGROUND;
            var bottomLineLayouts = new ISHLayout[]
            {numberBoard,doudouFudouMoney,space,jujuJujiao,enter };
            // The weights add up to 1.25 + 1 + 3 + 1 + 1.5 = 7.75. With the default space weight
            // of 3, the space key gets about 3/7.75 ≈ 39% of the width.
            double[] rate = new double[] { 1.25, 1, getSpaceKeyWidthRate(), 1, 1.5 };
            resturn.addSHLayoutLineByWeight(bottomLineLayouts, rate);

            // The number board's return key shows the Chinese board again.
            numberBoard.clickInside = (SHButton obj) => CrossIMECoreHandler.Instance?.openNumberKeyBoard(CrossIMECoreHandler.Instance.showChineseBoard);
            space.clickInside = (SHButton obj) => CrossIMECoreHandler.Instance?.inputSpace();
            space.dragOutsideToUP = (obj) => ((CrossIMECoreHandler.Instance.PlatformCoreHandler) as Droid_IME_CoreHandler).showCursorOperateBoard();
            // SHButton resets its reference X after every swipe step. A long horizontal slide on
            // the space key therefore moves the text position by one for each SWIP_ALLOW pixels
            // travelled.
            space.swipAction = (SHButton sender, Diretion diretion) =>
            {
                if (diretion == Diretion.Left)
                {
                    CrossIMECoreHandler.Instance?.adjustTextPosition(-1);
                }
                else if (diretion == Diretion.Right)
                {
                    CrossIMECoreHandler.Instance?.adjustTextPosition(1);
                }
            };
            enter.clickInside = (SHButton obj) => CrossIMECoreHandler.Instance?.inputEnter();
            enter.dragOutsideToLeft = (SHButton obj) => CrossIMECoreHandler.Instance?.backUp();
            // If inputUppercaseLetter reports failure, the trimmed clipboard text is typed
            // instead. Any exception is passed to ErrorReporter so that it does not escape the
            // touch handler.
            enter.dragOutsideToUP = (SHButton obj) =>
            {
                try
                {
                    // When there is no handler instance, the ?? true makes this count as success,
                    // so nothing else happens.
                    bool isSuccess = CrossIMECoreHandler.Instance?.inputUppercaseLetter() ?? true;
                    if (!isSuccess)
                    {
                        // The clipboard is read only when the button's Context is an
                        // InputMethodService. For any other Context the gesture is silently
                        // ignored.
                        var ctx = (obj.Context) as InputMethodService;
                        if (ctx == null)
                        {
                            return;
                        }
                        var clipboard = (Android.Content.ClipboardManager)ctx.GetSystemService(Context.ClipboardService);
                        if (clipboard == null || clipboard.Text == null)
                        {
                            return;
                        }
                        CrossIMECoreHandler.Instance?.inputText(clipboard.Text.ToString().Trim());
                    }
                }
                catch (Exception e)
                { ErrorReporter.Report(e); }
            };
            return resturn;
        }

        /// <summary>
        /// This is the weight of the space key in the bottom line, relative to the weights 1.25, 1,
        /// 1 and 1.5 of the other keys.
        /// </summary>
        protected virtual double getSpaceKeyWidthRate()
        {
            return 3;
        }

        /// <summary>
        /// Creates one ChineseInputButton per KeyMatrix entry and keeps the matrix's row shape. The
        /// rows may differ in length, since each inner array is sized from its own row.
        /// </summary>
        private ChineseInputBoard initChineseInputBoard()
        {
            ChineseInputBoard resturn = new ChineseInputBoard(context);
            SHButton shButton = null;
            var rowKeys = KeyFactory.Instance.KeyMatrix;
            var layouts = new ISHLayout[rowKeys.Length][];
            for (int row = 0; row < rowKeys.Length; row++)
            {
                layouts[row] = new ISHLayout[rowKeys[row].Length];
                for (int line = 0; line < rowKeys[row].Length; line++)
                {
                    var keyInfo = rowKeys[row][line];
                    shButton = new ChineseInputButton(context);
                    (shButton as ChineseInputButton).setIKeyInfo(keyInfo);
                    layouts[row][line] = shButton;
                }
            }
            resturn.addSHLayoutMatrixAverage(layouts);
            return resturn;
        }
    }
}
