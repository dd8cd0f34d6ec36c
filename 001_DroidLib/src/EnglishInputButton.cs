/*
 * A key that carries two letters. A tap inputs the main letter, a drag up inputs it with its case
 * flipped, and a drag down inputs the secondary letter. setContent must run before any touch or
 * draw, since both strings start null.
 */
using System;
using Android.Content;
using Android.Graphics;
using FenroRa;

namespace DroidLib
{

    public class EnglishInputButton : SHButton, IHasContent
    {
        /// <summary>
        /// Shared by every instance. Each draw resets size, color, anti-aliasing and alignment
        /// before use, so no settings carry over between buttons.
        /// </summary>
        static Paint paint = new Paint();

        private string mainStr;
        private string minorStr;

        public EnglishInputButton(Context context) : base(context)
        {
            this.BackgroundItem = ThemePictureItem.ENGLISH_BUTTON_BACKGROUND;
            clickInside = (obj) =>
            {
                var temp = obj as EnglishInputButton;
                CrossIMECoreHandler.Instance.inputLetter(temp.mainStr);
            };
            // ToUpper changes a lowercase letter, so "a" gives "A". If the letter is already
            // uppercase, the strings match and ToLower is used instead, so "A" gives "a".
            dragOutsideToUP = (obj) =>
            {
                var temp = obj as EnglishInputButton;
                var str = temp.mainStr.ToUpper();
                if (str.Equals(temp.mainStr))
                {
                    str = temp.mainStr.ToLower();
                }
                CrossIMECoreHandler.Instance.inputLetter(str);
            };
            dragOutsideToDown = (obj) =>
            {
                var temp = obj as EnglishInputButton;
                CrossIMECoreHandler.Instance.inputLetter(temp.minorStr);
            };
        }

        public string getContent()
        {
            return mainStr;
        }

        public void setContent(string content)
        {
            // Needs at least two characters, or Substring throws. The first character is the main
            // letter and the second the minor one, so "q1" gives main "q" and minor "1".
            mainStr = content.Substring(0, 1);
            minorStr = content.Substring(1, 1);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            // Draws the main letter at full text size centred at mid-height. The minor letter is
            // drawn at half that size, lower down at 80% of the height.
            var size = SHTextSize.convertDpToPx(this.Context, SHTextSize.getTextSize());
            paint.TextSize = (float)size;
            paint.AntiAlias = true;
            paint.Color = this.Paint.Color;
            paint.TextAlign = Android.Graphics.Paint.Align.Center;
            canvas.DrawText(this.mainStr, this.Width / 2, this.Height * 0.5f, paint);
            paint.TextSize = (float)(size / 2);
            canvas.DrawText(this.minorStr, this.Width / 2, this.Height * 0.8f, paint);
        }
    }
}
