/*
 * A grid key that stores the IKeyInfo it represents and shows that key's text in upper case on the
 * Chinese button background.
 */
using System;
using Android.Content;
using FenroRa;
using Android.Graphics;
using Android.Widget;
using Android.InputMethodServices;
using Android.Views;

namespace DroidLib
{
    public class ChineseInputButton : SHButton, IHasKeyInfo
    {
        private IKeyInfo info;

        public ChineseInputButton(Context context) : base(context)
        {
            this.Gravity = GravityFlags.Center;
        }

        public ChineseInputButton(IntPtr p, Android.Runtime.JniHandleOwnership tran) : base(p, tran)
        {

        }

        public IKeyInfo getIKeyInfo()
        {
            return info;
        }

        public void setIKeyInfo(IKeyInfo info)
        {
            this.info = info;
            // A key with empty key info still stores it, but gets neither the background nor any
            // text.
            if (info.getKeyInfo().Equals(""))
            {
                return;
            }
            this.BackgroundItem = ThemePictureItem.CHINESE_BUTTON_BACKGROUND;
            string keyText = info.getKeyInfo().ToUpper();
            // For example, key info "zh" with key type 2101 shows "ZHi", with type 2102 it shows
            // "ZHu", and with any other type it shows "ZH".
            if (info.getKeyType() == 2101)
            {
                keyText += "i";
            }
            else if (info.getKeyType() == 2102)
            {
                keyText += "u";
            }
            this.Text = keyText;
        }
    }
}
