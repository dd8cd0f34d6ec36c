/*
 * A small symbol key that stores its full content but displays only the first character, so "abc"
 * shows "a" while getContent returns "abc". Empty content is ignored and keeps the previous value.
 * The methods are virtual so subclasses can change how content is shown.
 */
using Android.Content;
using Android.Views;
using FenroRa;

namespace DroidLib
{
    public class SymbolLittleButton : SHButton, FenroRa.IHasContent
    {
        string content = "";

        public SymbolLittleButton(Context context) : base(context)
        {
            this.Gravity = Android.Views.GravityFlags.Center;
            this.BackgroundItem = ThemePictureItem.SYMBOL_BUTTON_BACKGROUND;
        }

        public virtual string getContent()
        {
            return this.content;
        }

        public virtual void setContent(string content)
        {
            if (content.Equals(""))
            {
                return;
            }
            this.content = content;
            this.Text = content.Substring(0, 1);
        }
    }
}
