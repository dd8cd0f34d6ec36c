/*
 * Builds a three-button prompt for one candidate word: move it to the head, delete it, or cancel.
 * Each button works through the shared CrossIMECoreHandler instance and then dismisses the
 * message, so the prompt closes whichever button is chosen. Theme colors are loaded
 * asynchronously, so they are applied after the awaited lookups finish and may arrive after the
 * view is first shown.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Views;

namespace DroidLib
{
    public class AskView : SHLayout
    {
        public AskView(Context context, FenroRa.WordStructure word) : base(context)
        {
            // init is not awaited, so the constructor goes on building the buttons while the
            // background color is still loading.
            init(context);

            SHButton buttonForUpToHead = new SHButton(context);
            buttonForUpToHead.Text = "前置";
            initTheme(buttonForUpToHead, Resource.Drawable.up_to_head_color);

            SHButton buttonForDelete = new SHButton(context);
            buttonForDelete.Text = "删除";
            initTheme(buttonForDelete, Resource.Drawable.delete_color);

            SHButton buttonForCancel = new SHButton(context);
            buttonForCancel.Text = "取消";
            initTheme(buttonForCancel, Resource.Drawable.cancel_color);

            // The three buttons share one row in equal parts, in this order.
            addSHLayoutRowAverage( buttonForUpToHead, buttonForDelete, buttonForCancel);

            buttonForUpToHead.clickInside = (SHButton sender) =>
            {
                word.upToHeadBy(FenroRa.CrossIMECoreHandler.Instance);
                FenroRa.CrossIMECoreHandler.Instance.dismissMessage();
            };

            buttonForDelete.clickInside = (SHButton sender) =>
            {
                word.deleteBy(FenroRa.CrossIMECoreHandler.Instance);
                FenroRa.CrossIMECoreHandler.Instance.dismissMessage();
            };

            buttonForCancel.clickInside = (SHButton sender) =>
            {
                FenroRa.CrossIMECoreHandler.Instance.dismissMessage();
            };
        }

        private async void initTheme(SHButton button, int id)
        {
            // Context must implement IThemable; otherwise the as-cast yields null and getTheme
            // throws.
            Theme_Droid theme = (Context as IThemable).getTheme();
            button.Gravity = GravityFlags.Center;
            button.TextAlignment = TextAlignment.Center;
            button.SetTextColor(await theme.getThemeItem(FenroRa.ThemeColorItem.FOREGROUND_COLOR));
            var dr = Context.Resources.GetDrawable(id);
            // Bounds run from (40,5) to (115,80), which gives a 75 by 75 pixel icon shifted right
            // inside the button. SetCompoundDrawables uses exactly these bounds.
            dr.SetBounds(40, 5, 115, 80);
            button.SetCompoundDrawables(dr, null, null, null);
        }

        async Task init(Context context)
        {
            Theme_Droid theme = (context as IThemable).getTheme();
            SetBackgroundColor(await theme.getThemeItem(FenroRa.ThemeColorItem.BACKGROUD_COLOR));
        }
    }
}
