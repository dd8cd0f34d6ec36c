/*
 * A small stroke-picker popup. FilterLittleButton instances fill a three-row, two-column grid.
 * When the finger lifts, the last highlighted stroke is input and the board removes itself from
 * its parent.
 */
using System;
using Android.Content;
using Android.Views;
using FenroRa;

namespace DroidLib
{
    public class FilterLittleBoard : SymbolLittleBoard
    {
        /// <summary>
        /// The multi-character "filter" cell is shown as an icon by FilterLittleButton rather than
        /// as text.
        /// </summary>
        public static string[][] BOARD = new string[][] { new string[] { "乛","丿" },
            new string[] {"filter", "一" }, new string[] { "丨", "丶" } };
        public FilterLittleBoard(Context context) : base(context)
        {

        }

        /// <summary>
        /// The context must implement IThemable. The background color is set only after the grid is
        /// filled and the theme lookup completes.
        /// </summary>
        public static async System.Threading.Tasks.Task<View> getBoard(Context context)
        {
            var theme = (context as IThemable).getTheme();
            var result = new FilterLittleBoard(context);
            var f = new Func<FilterLittleButton>(() =>
            {
                var button = new FilterLittleButton(context);
                return button;
            });
            var left = BraraNoUIViewExtention.toGridForSHBoard(BOARD, f,result, context);

            result.SetBackgroundColor(await theme.getThemeItem(ThemeColorItem.BACKGROUD_COLOR));
            return left;
        }

        /// <summary>
        /// Removes itself even when no button was chosen, so releasing anywhere dismisses the
        /// popup.
        /// </summary>
        internal override void whenTouchEndOrCancelled()
        {
            if (this.LastButton != null)
            {
                this.LastButton.Highlighted = false;
                CrossIMECoreHandler.Instance.inputBiHua((IHasContent)this.LastButton);
            }
            (this.Parent as ViewGroup).RemoveView(this);
        }
    }
}
