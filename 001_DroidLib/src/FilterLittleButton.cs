/*
 * A stroke key that shows single-character content as text through the base class. For any longer
 * content it shows a top-aligned stroke icon instead, leaving the stored content and the text
 * unset.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using FenroRa;

namespace DroidLib
{
    public class FilterLittleButton : SymbolLittleButton
    {

        public FilterLittleButton(Context context) : base(context)
        {
        }

        /// <summary>
        /// Empty content is ignored and leaves the button unchanged.
        /// </summary>
        public override void setContent(string content)
        {
            if (content.Equals(""))
            {
                return;
            }
            if (content.Length > 1)
            {
                this.Gravity = Android.Views.GravityFlags.Top;
                this.IconItem = ThemePictureItem.BIHUA_BUTTON;
            }
            else
            {
                base.setContent(content);
            }
        }
    }
}
