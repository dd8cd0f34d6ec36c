/*
 * Turns a slide across the key grid into Chinese input. Each key button the finger newly enters is
 * passed to CrossIMECoreHandler.Instance.input, and lifting or cancelling the touch calls
 * endChineseInput.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using FenroRa;

namespace DroidLib
{
    public class ChineseInputBoard : SHBoard
    {
        public ChineseInputBoard(Context context) : base(context)
        {
        }

        internal override void whenTouchNewButton(View newButton)
        {
            if (newButton is IHasKeyInfo)
            {
                // The key is sent before the base call, so it reaches input while LastButton still
                // refers to the previous key.
                CrossIMECoreHandler.Instance?.input(newButton as IHasKeyInfo);
            }
            base.whenTouchNewButton(newButton);
        }

        internal override void whenTouchEndOrCancelled()
        {
            base.whenTouchEndOrCancelled();
            CrossIMECoreHandler.Instance?.endChineseInput();
        }
    }
}
