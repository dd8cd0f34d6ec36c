/*
 * A button showing a pinyin or stroke entry that shrinks its text to fit its height. Setting
 * Pinyin sets Text, and a text change or height change calls refitText. refitText steps a
 * measuring paint down from the starting size until the font's line height fits inside the padded
 * height, then applies that size. The theme setters switch between normal and highlighted
 * background colors loaded asynchronously.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using FenroRa;

namespace DroidLib
{
    public class PinyinButton : SHButton
    {
        /// <summary>
        /// A null value clears the stored entry but leaves the previous Text on screen.
        /// </summary>
        public IPinyinOrBiHua Pinyin
        {
            get
            {
                return pinyin;
            }

            set
            {
                pinyin = value;
                if (pinyin != null)
                {
                    Text = pinyin.ToString();
                }
            }
        }

        private IPinyinOrBiHua pinyin;

        public PinyinButton(Context context) : base(context)
        {
            // The starting size is 80% of the shared text size. initialise records it as the upper
            // bound for fitting.
            this.TextSize = SHTextSize.getTextSize() * 0.8f;
            this.Gravity = Android.Views.GravityFlags.Center;
            initialise();
        }

        public async void setNormalTheme()
        {

            this.SetBackgroundColor(await Theme.getThemeItem(ThemeColorItem.BACKGROUD_COLOR));
        }

        public async void setHeightLightTheme()
        {
            this.SetBackgroundColor(await Theme.getThemeItem(ThemeColorItem.CLICKED_BUTTON_BACKGROUND_COLOR));
        }

        private void initialise()
        {
            mTextPaint = new TextPaint();
            // Measures with a copy, so the drawing paint changes only when refitText assigns
            // TextSize.
            mTextPaint.Set(this.Paint);
            mMaxTextSize = this.TextSize;
        }
        protected override void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
            // Before the first layout Height is 0 and refitText returns at once; OnSizeChanged
            // fits the text once a height exists.
            refitText(text.ToString(), this.Height);
            base.OnTextChanged(text, start, lengthBefore, lengthAfter);
        }

        ///<summary>
        ///Resize the text size to fit the specified height
        ///</summary>
        ///<param name="textString"></param>
        ///<param name="height"></param>
        private void refitText(string textString, int height)
        {
            if (height <= 0)
                return;
            // The available height excludes top and bottom padding.
            int targetHeight = height - this.PaddingTop - this.PaddingBottom;
            float high = mMaxTextSize;
            mTextPaint.TextSize = high;
            // Lowers the size 1 px per step, measured as the font metrics' bottom minus top. For
            // example, if 30 px text is too tall for 24 px, it tries 29, 28 and so on until it
            // fits, or it stops at the 8 px floor without measuring further.
            while (mTextPaint.GetFontMetrics().Bottom - mTextPaint.GetFontMetrics().Top > targetHeight)
            {
                high--;
                if (high <= mMinTextSize)
                {
                    high = mMinTextSize;
                    break;
                }
                mTextPaint.TextSize = high;

            }

            // The TextSize setter takes scaled pixels, so the pixel size is divided by the scaled
            // density. At density 2, 20 px becomes 10 sp.
            this.TextSize = px2sp(this.Context, high);
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            // Only height changes trigger refitting; width changes leave the size as it is.
            if (h != oldh)
            {
                refitText(this.Text.ToString(), h);
            }
        }
        public static float px2sp(Context context, float pxValue)
        {
            var scale = context.Resources.DisplayMetrics.ScaledDensity;
            return (pxValue / scale);
        }

        //default minimum text size
        private float mMinTextSize = 8;
        private TextPaint mTextPaint;
        private float mMaxTextSize;
    }
}
