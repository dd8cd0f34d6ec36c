/*
 * Adapts the shared theme implementation to Xamarin.Forms by supplying converters from stored
 * bytes to an Image, and between packed ARGB integers and Color.
 */
using FenroRa;
using System.IO;
using Xamarin.Forms;

namespace CyroLix
{
	public class Theme_Form : ThemeImp<Image, Color>
	{
        public Theme_Form(IThemePath theme) : base(theme)
        {
            ByteToImage = (imageAsBytes, isTranform) =>
            {
                if (imageAsBytes == null)
                {
                    return null;
                }
                ImageResult<Image> result = new ImageResult<Image>();
                result.Image = new Image();
                // The factory opens a new MemoryStream on each read, so the image source can be
                // loaded more than once.
                result.Image.Source= ImageSource.FromStream(() => (System.IO.Stream)new System.IO.MemoryStream(imageAsBytes));
                return result;

            };
            IntToColor = data =>
            {
                float f = 255.0f;
                // Bits 24-31 hold alpha, followed by red, green and blue. For example, 0xFF336699
                // gives A=1, R=0.2, G=0.4, B=0.6.
                float t0 = ((data >> 24) & 0xff) / f;
                float t1 = ((data >> 16) & 0xff) / f;
                float t2 = ((data >> 8) & 0xff) / f;
                float t3 = ((data >> 0) & 0xff) / f;
                return new Color((double)t1,(double)t2,(double)t3,(double)t0);
            };
            ColorToInt = (Color color) =>
            {
                // Each component is scaled to 0-255 and truncated, then packed in the same ARGB
                // order that IntToColor reads.
                int red = (int)(color.R * 255);
                int green = (int)(color.G * 255);
                int blue = (int)(color.B * 255);
                return ((int)(color.A * 255)) << 24 | red << 16 | green << 8 | blue;
            };
        }
    }
}
