/*
 * Displays a themed message. A centered, multi-line label sits above a confirm button, and the
 * button dismisses the message through the core handler. The whole view is built in an async void
 * init that the constructor does not wait on, so the content appears after the theme colors load.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using FenroRa;

namespace DroidLib
{
    public class MessageView : SHLayout
    {
        public MessageView(Context context, string v) : base(context)
        {
            init(context, v);
        }

        async void init(Context context, string v)
        {
            Theme_Droid theme = (context as IThemable).getTheme();
            SetBackgroundColor(await theme.getThemeItem(ThemeColorItem.BACKGROUD_COLOR));

            SHLabel text = new SHLabel(context);
            text.TextSize = SHTextSize.getTextSize();
            text.SetPadding(5, 5, 5, 5);
            text.SetTextColor(await theme.getThemeItem(ThemeColorItem.FOREGROUND_COLOR));
            text.SetSingleLine(false);
            text.TextAlignment = TextAlignment.Center;
            text.Gravity = GravityFlags.Center;

            text.Text = v;

            SHButton button = new SHButton(context);
            button.SetTextColor(await theme.getThemeItem(ThemeColorItem.FOREGROUND_COLOR));
            button.Gravity = GravityFlags.Center;
            button.TextSize = SHTextSize.getTextSize();

            // This black text color replaces the theme foreground color set a few lines above,
            // because the later call wins.
            button.SetTextColor(Android.Graphics.Color.Black);
            button.Text = "确定";
            button.clickInside = (SHButton sender) =>
            {
                CrossIMECoreHandler.Instance.dismissMessage();
            };

            // Rows are stacked with the label taking 80 percent of the height and the button 20
            // percent.
            addSHLayoutRowByWeight(new ISHLayout[] { text, button}, new double[] { 0.8, 0.2});
        }
    }
}
