/*
 * A bar whose first child, an empty button, fills the space left of the last child. The last child
 * is a square up-arrow button that asks the input core to close the expanded panel.
 */
using Android.Content;
using Android.Views;
using FenroRa;
namespace DroidLib
{
    public class CloseMoreBoard : SHFirstBiggstLayout
    {
        public CloseMoreBoard(Context context) : base(context)
        {
            var right = new SHButton(context);
            right.BackgroundItem = ThemePictureItem.OPERATE_BUTTON_BACKGROUND;
            right.IconItem = ThemePictureItem.UP_BUTTON;
            right.clickInside = (SHButton sender) =>
            {
                CrossIMECoreHandler.Instance.closeMore();
            };

            // Added first so that SHFirstBiggstLayout gives it the leftover width.
            this.AddView(new SHButton(context));

            this.AddView(right);
        }
    }
}
