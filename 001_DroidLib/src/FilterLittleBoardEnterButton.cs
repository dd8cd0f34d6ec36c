/*
 * A little-board key that shows the ThemePictureItem.BIHUA_BUTTON icon and opens the board
 * returned by FilterLittleBoard.getBoard over the keyboard.
 */
using System;
using Android.Content;
using Android.Views;
using FenroRa;

namespace DroidLib
{
    public class FilterLittleBoardEnterButton : LittleBoardEnterButton
    {
        public FilterLittleBoardEnterButton(Context context) : base(context)
        {
            this.IconItem = ThemePictureItem.BIHUA_BUTTON;
        }

        public FilterLittleBoardEnterButton(IntPtr p, Android.Runtime.JniHandleOwnership tran) : base(p, tran)
        {
        }

        protected override System.Threading.Tasks.Task<View> initLittleBoard()
        {
            var resturn = FilterLittleBoard.getBoard(this.Context);
            return resturn;
        }

        protected override void showLittleBoard(View view)
        {
            (this.Parent.Parent as ViewGroup).AddView(view);
            var parament = this.GetLayoutParament();
            var layout = view as ISHLayout;
            // The board is twice as wide as this key. With the default key width rate of 1/7, that
            // gives 2/7.
            layout.GetLayoutParament().set(0, 0.4, parament.WidthRate * 2, 0.6);
        }
    }
}
