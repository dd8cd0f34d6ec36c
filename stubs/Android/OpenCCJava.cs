// 替身：003_OpenCC 所绑定的 Java 库 com.renvavik.opencc.android.lib 中被调用的部分（ChineseConverter、ConversionType），
// 由 Runtime.cs 的 JNIEnv 按 Java 名字找到；转换交给 Debian 的 OpenCC（libopencc1.1、libopencc-data）。
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Android.Content;
using String = Java.Lang.String;

namespace com.renvavik.opencc.android.lib
{
    /// <summary>转换的种类（Java 枚举）；值是 OpenCC 的配置文件名</summary>
    public sealed class ConversionType
    {
        public static readonly ConversionType S2T = new ConversionType("s2t.json");

        readonly string value;
        ConversionType(string value) { this.value = value; }
        public String getValue() => new String(value);
    }

    /// <summary>简繁转换：每种转换第一次用时以它的配置打开 OpenCC，之后沿用</summary>
    public static class ChineseConverter
    {
        static readonly Dictionary<ConversionType, nint> opened = new Dictionary<ConversionType, nint>();

        public static String convert(String text, ConversionType type, Context context)
        {
            lock (opened)
            {
                if (!opened.TryGetValue(type, out var opencc))
                {
                    opencc = opencc_open(type.getValue().ToString());
                    if (opencc == -1) throw new InvalidOperationException("OpenCC: cannot open " + type.getValue());
                    opened[type] = opencc;
                }
                var input = Encoding.UTF8.GetBytes(text.ToString());
                var output = opencc_convert_utf8(opencc, input, (nuint)input.Length);
                try { return new String(Marshal.PtrToStringUTF8(output)); }
                finally { opencc_convert_utf8_free(output); }
            }
        }

        const string OpenCCLibrary = "libopencc.so.1.1";
        [DllImport(OpenCCLibrary)] static extern nint opencc_open(string configFileName);
        [DllImport(OpenCCLibrary)] static extern nint opencc_convert_utf8(nint opencc, byte[] input, nuint length);
        [DllImport(OpenCCLibrary)] static extern void opencc_convert_utf8_free(nint str);
    }
}
