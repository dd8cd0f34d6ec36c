/*
 * Converts Simplified Chinese text to Traditional through OpenCC, using the stored Android
 * context. On an exception it reports the error and returns the input unchanged rather than
 * throwing.
 */
using System;
using FenroRa;
using OpenCC;
using Android.Content;

namespace DroidLib
{
    public class ChineseConverter_Droid : IChineseConverter
    {
        Context context;

        public ChineseConverter_Droid(Context context)
        {
            this.context = context;
        }

        public string convert(string str)
        {
            try {
                return OpenCC.ChineseConverter.Convert(str, ConversionType.S2t, context);
            } catch (Exception e) {
                ErrorReporter.Report(e);
                return str;
            }
        }
    }
}
