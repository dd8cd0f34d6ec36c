/*
 * Implements a pop-up symbol grid opened from an enter-style key. The button loads its grid
 * content once, builds a new SymbolLittleBoard for each opening and places it around itself. The
 * board starts with the centre symbol highlighted. It moves the highlight as the touch moves over
 * its buttons. When the touch ends or is cancelled, it inputs the last highlighted symbol and
 * removes itself.
 */
using Android.Views;
using FenroRa;
using System;
using System.Threading.Tasks;
using Android.Content;
using Xamarin.Controls;
using Android.Graphics;
using Android.Runtime;

namespace DroidLib
{
    public class SymbolLittleBoardEnterButton : LittleBoardEnterButton
    {
        /// <summary>
        /// This supplies the symbol matrix. It is only called on the first opening, because the
        /// result is cached in bufferForContent.
        /// </summary>
        Func<string[][]> boardContent;
        string[][] bufferForContent = null;
        public SymbolLittleBoardEnterButton(Func<string[][]> boardContent, Context context) : base(context)
        {
            this.Gravity = GravityFlags.Center;
            this.boardContent = boardContent;
        }


        /// <summary>
        /// Later openings reuse the cached matrix, so changes the delegate would return afterwards
        /// are not picked up by this button.
        /// </summary>
        protected override Task<View> initLittleBoard()
        {
            if (this.bufferForContent == null)
            {
                bufferForContent = boardContent();
            }
            var task = SymbolLittleBoard.getBoard(bufferForContent, Context);
            return task;
        }

        protected override void showLittleBoard(View view)
        {
            (this.Parent.Parent as ViewGroup).AddView(view);
            SHParament parament = this.GetLayoutParament();
            ISHLayout viewForLittleBoard = (ISHLayout)view;
            // The pop-up starts one key width left of this key, is three keys wide and fills the
            // lower 0.4 of the height. Example: a key with XRate 0.3 and WidthRate 0.1 gives x 0.2
            // and width 0.3.
            viewForLittleBoard.GetLayoutParament().set(parament.XRate - parament.WidthRate, 0.6, parament.WidthRate * 3, 0.4);
        }
    }
    public class SymbolLittleBoard : SHBoard
    {
        /// <summary>
        /// Each read looks up the stored setting again and does not cache the result.
        /// </summary>
        public static string[][] BOARD1 { get { return GetBoard("LITTLE_BORAD_SET_KEY_LEFT", LittleBoardSet.BOARD1 ); } }
        public static string[][] BOARD2 { get { return GetBoard("LITTLE_BORAD_SET_KEY_RIGHT", LittleBoardSet.BOARD2 ); } }
        /// <summary>
        /// A null or empty stored string falls back to the built-in LittleBoardSet matrix. Any
        /// other string is parsed with stringToMatrix.
        /// </summary>
        static string[][] GetBoard(string key,string[][] matrix)
        {
            string s = AppSet.Instance.getStr(key);
            if (s == null || s.Equals(""))
                return matrix;
            return new LittleBoardSet().stringToMatrix(s);
        }



        /// <summary>
        /// contents needs at least two rows, with at least two entries in the second row, because
        /// contents[1][1] is read.
        /// </summary>
        public static async Task<View> getBoard(string[][] contents, Context context)
        {
            var theme = ((context as IThemable).getTheme() as Theme_Droid);
            Func<SymbolLittleButton> constructor = () => { var button = new SymbolLittleButton(context); return button; };
            var board =contents.toGridForSHBoard (constructor,new SymbolLittleBoard(context), context) as SymbolLittleBoard;
            board.SetBackgroundColor( await theme.getThemeItem(ThemeColorItem.BACKGROUD_COLOR));
            SymbolLittleButton defaultButton = null;
            // The search looks for the child whose content equals contents[1][1]. If that symbol
            // appears more than once, the first child in order wins.
            for (int i = 0; i < board.ChildCount; i++)
            {
                var button = board.GetChildAt(i) as SymbolLittleButton;
                if (button.getContent().Equals(contents[1][1]))
                {
                    defaultButton = button;
                    break;
                }
            }
            // Setting LastButton now means releasing without moving still inputs this default
            // symbol.
            defaultButton.Highlighted = true;
            board.LastButton = defaultButton;
            return board;
        }
        public SymbolLittleBoard(Context context) : base(context)
        { }

        /// <summary>
        /// The board removes itself from its parent even when no button was touched, so each pop-up
        /// lasts for one gesture.
        /// </summary>
        internal override void whenTouchEndOrCancelled()
        {
            if (this.LastButton != null)
            {
                LastButton.Highlighted = false;
                CrossIMECoreHandler.Instance.inputSymbol((IHasContent)LastButton);
            }
            (this.Parent as ViewGroup).RemoveView(this);
        }
        /// <summary>
        /// Only the highlight changes here: the previous button is cleared and the new one is lit.
        /// </summary>
        internal override void whenTouchNewButton(View newButton)
        {
            if (this.LastButton != null)
            {
                LastButton.Highlighted = false;
            }
            (newButton as SHButton).Highlighted = true;
        }

    }


}
