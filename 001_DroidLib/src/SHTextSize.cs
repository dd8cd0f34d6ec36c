/*
 * Reads the saved font size, falling back to a default of 18 that it also stores. It also converts
 * density-independent pixels to physical pixels.
 */
using System;
using Android.Content;
using FenroRa;

namespace DroidLib
{
    public class SHTextSize
    {
        public SHTextSize(){
        }

        public static int getTextSize()
        {
            int size = AppSet.Instance.getInt("FontSize");
            // A value of 0 counts as unset. The default 18 is saved, so later reads find it.
            if (size == 0){
                size = 18;
                AppSet.Instance.save("FontSize", size);
            }
            return size;
        }

        public static int convertDpToPx(Context context, float dp)
        {
            // For example, a density of 2.0 and 16 dp gives 32 px, and the result is rounded to
            // the nearest pixel.
            return (int)Math.Round(context.Resources.DisplayMetrics.Density * dp);
        }
    }
}
