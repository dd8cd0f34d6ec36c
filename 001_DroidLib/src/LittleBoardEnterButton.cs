/*
 * An abstract key that opens an overlay "little board" on press and lets the same gesture continue
 * on it. MyOnTouchListener passes Down, Move, Up and Cancel to initLittleBoard0. That method
 * creates the board through the subclass's initLittleBoard when needed, shows it on Down through
 * showLittleBoard, and then forwards each event to the board. Because the listener returns true
 * for these actions, Android does not call the SHButton touch handling for them.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using FenroRa;

namespace DroidLib
{
    public abstract class LittleBoardEnterButton : SHButton
    {

        /// <summary>
        /// The board is created once and reused for later presses unless needReInitLittleBoard
        /// returns true. In that case the old board is disposed before it is replaced.
        /// </summary>
        internal View view;

        public LittleBoardEnterButton(Context context) : base(context)
        {
            this.BackgroundItem = ThemePictureItem.OPERATE_BUTTON_BACKGROUND;
            this.SetOnTouchListener(new MyOnTouchListener());
        }

        public LittleBoardEnterButton(IntPtr p, JniHandleOwnership tran) : base(p, tran)
        {

        }

        protected abstract void showLittleBoard(View view);

        protected abstract System.Threading.Tasks.Task<View> initLittleBoard();

        protected virtual bool needReInitLittleBoard()
        {
            return false;
        }

        /// <summary>
        /// On the first press, board creation is awaited, and the same MotionEvent is then used to
        /// decide whether to show the board.
        /// </summary>
        internal async void initLittleBoard0(MotionEvent e)
        {
            if (view == null || needReInitLittleBoard())
            {
                this.view?.Dispose();
                this.view = await this.initLittleBoard();
            }

            if (e.Action == MotionEventActions.Down)
            {
                showLittleBoard(this.view);
            }
            // Every handled event, Down included, is passed to the board's OnTouchEvent as it was
            // delivered to this key.
            view.OnTouchEvent(e);
        }
    }

    /// <summary>
    /// This listener is attached only in the LittleBoardEnterButton constructor, which the cast
    /// below relies on. A disabled view, or any other action, returns false, so Android treats the
    /// event as not handled by the listener.
    /// </summary>
    class MyOnTouchListener : Java.Lang.Object, Android.Views.View.IOnTouchListener
    {
        public bool OnTouch(View v, MotionEvent e)
        {
            if (!v.Enabled)
            {
                return false;
            }
            LittleBoardEnterButton enterButton = (v as LittleBoardEnterButton);
            if (e.Action == MotionEventActions.Cancel || e.Action == MotionEventActions.Up ||
                e.Action == MotionEventActions.Move || e.Action == MotionEventActions.Down)
            {
                enterButton.initLittleBoard0(e);
                return true;
            }
            return false;
        }
    }
}
