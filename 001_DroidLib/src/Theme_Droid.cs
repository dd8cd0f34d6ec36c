/*
 * Implements the theme for Android with Bitmap images and Color values. The static constructor
 * installs the function that shrinks and re-encodes theme pictures. GetTheme keeps one shared
 * instance, which it rebuilds when the "THEME_CHANGE_COUNT" setting in AppSet changes. The
 * instance constructor supplies the byte-to-image and int-to-colour converters that ThemeImp uses.
 * The private Compress helper serves both the static function and the image converter.
 */
using FenroRa;
using Android.Graphics;
using Android.Content.Res;
using System.IO;
using System;

namespace DroidLib
{
    public class Theme_Droid : ThemeImp<Bitmap, Color>
    {
        private const int TRANFORM_HEIGHT = 100;
        private bool isCompress;
        private static int themeChangeCount = 0;
        private static Theme_Droid theme;


        /// <summary>
        /// The BACKGROUND item is scaled to at most 1024 pixels tall and saved as JPEG at quality
        /// 80. Every other item is scaled to at most 100 pixels tall and saved as PNG at quality
        /// 100. For example, a 300×600 icon becomes 50×100.
        /// </summary>
        static Theme_Droid()
        {
            ThemePictureItem.compressFunction = (ThemePictureItem item, byte[] data) =>
            {
                var image = BitmapFactory.DecodeByteArray(data, 0, data.Length);
                bool isBackground = item == ThemePictureItem.BACKGROUND;
                int compressHeight = isBackground ? 1024 : 100;
                image = Compress(image, compressHeight);

                MemoryStream result = new MemoryStream();
                var format = isBackground ? Bitmap.CompressFormat.Jpeg : Bitmap.CompressFormat.Png;
                int quality = isBackground ? 80 : 100;
                image.Compress(format, quality, result);
                image.Dispose();
                byte[] temp = result.ToArray();
                return temp;
            };
        }

        /// <summary>
        /// The cached theme is reused while the stored change count matches the last one seen.
        /// Changing that setting makes the next call load the theme named by "CURRENT_THEME".
        /// </summary>
        public static Theme_Droid GetTheme()
        {
            var changeCount = AppSet.Instance.getInt("THEME_CHANGE_COUNT");
            if (themeChangeCount == changeCount && theme != null)
            { return theme; }
            var themeName = AppSet.Instance.getStr("CURRENT_THEME");
            theme = new Theme_Droid(new AppGroupThemePath(themeName));
            themeChangeCount = changeCount;
            return theme;
        }


        public Theme_Droid(IThemePath themePath, bool compress) : base(themePath)
        {
            this.isCompress = compress;
            // Images are shrunk to 100 pixels tall only when compression is enabled, the caller
            // asks for the transform, and the image is taller than 100. Such results are marked
            // with IsBeCompass. Any exception while decoding is reported, and null is returned.
            this.ByteToImage = (byte[] data, bool isTranform) =>
            {
                try
                {
                    var image = BitmapFactory.DecodeByteArray(data, 0, data.Length);
                    if (isCompress && isTranform && image.Height > TRANFORM_HEIGHT)
                    {
                        var result1 = new ImageResult<Bitmap>();
                        result1.IsBeCompass = true;
                        var compress = Compress(image, TRANFORM_HEIGHT);
                        result1.Image = compress;
                        return result1;
                    }
                    var result = new ImageResult<Bitmap>();
                    result.Image = image;
                    return result;
                }
                catch (Exception e)
                {
                    FenroRa.ErrorReporter.Report(e);
                }
                return null;
            };
            // The int is passed to Color's constructor as a packed ARGB value.
            this.IntToColor = (data) => new Color(data);
        }

        /// <summary>
        /// Images at most `height` pixels tall are returned unchanged. Otherwise the source bitmap
        /// is disposed and a new Argb4444 bitmap `height` pixels tall, with the same aspect ratio,
        /// is drawn.
        /// </summary>
        private static Bitmap Compress(Bitmap oldImage, int height)
        {
            if (oldImage.Height <= height)
            {
                return oldImage;
            }
            // Integer arithmetic truncates the width. For example, a 640×960 image scaled to 100
            // tall becomes 640 × 100 / 960 = 66 pixels wide.
            var width = oldImage.Width * height / oldImage.Height;
            Bitmap newImage = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb4444);
            Canvas canvas = new Canvas(newImage);
            canvas.DrawBitmap(oldImage, new Rect(0, 0, oldImage.Width, oldImage.Height), new Rect(0, 0, width, height), new Paint());
            oldImage.Dispose();
            return newImage;
        }

        /// <summary>
        /// The single-argument constructor enables compression.
        /// </summary>
        public Theme_Droid(IThemePath theme) : this(theme, true)
        {
        }
    }
}
