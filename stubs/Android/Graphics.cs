// 替身：Mono.Android 的 Android.Graphics 与 Drawables（位图只有尺寸，画布什么也不画）以及 Android.Text 中的 TextPaint
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public static implicit operator int(Color c) => c.argb;
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Transparent => new Color(0);
        public static Color DeepSkyBlue => new Color(unchecked((int)0xFF00BFFF));
        public static Color ForestGreen => new Color(unchecked((int)0xFF228B22));
        public override string ToString() => "#" + argb.ToString("X8");
    }

    public enum Format { Translucent = -3, Transparent = -2 }
    [Flags] public enum PaintFlags { AntiAlias = 1, FilterBitmap = 2 }

    /// <summary>只有尺寸的位图；Compress 写出同尺寸的空白 PNG（不论要求的格式），BitmapFactory 能再读回它</summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        public enum CompressFormat { Jpeg, Png }
        public enum Config { Argb4444, Argb8888 }

        internal Bitmap(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

        /// <summary>
        /// Format and quality are ignored and a blank PNG of the same size is written; Android
        /// encodes the bitmap's pixels in the requested format.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            void Chunk(string type, byte[] data)
            {
                var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
                stream.Write(BigEndian((uint)data.Length));
                stream.Write(body);
                stream.Write(BigEndian(Crc(body)));
            }
            stream.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            // 8 位灰度加透明度，全透明
            Chunk("IHDR", BigEndian((uint)Width).Concat(BigEndian((uint)Height)).Concat(new byte[] { 8, 4, 0, 0, 0 }).ToArray());
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Optimal)) z.Write(new byte[(Width * 2 + 1) * Height]);
            Chunk("IDAT", pixels.ToArray());
            Chunk("IEND", new byte[0]);
            return true;
        }

        static byte[] BigEndian(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

        static uint Crc(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (var b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return ~c;
        }
    }

    /// <summary>从 PNG 或 JPEG 的文件头读出尺寸；其他数据解不出，返回 null</summary>
    public static class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var d = new ArraySegment<byte>(data, offset, length);
            int Be(int i, int n) { int v = 0; for (int k = 0; k < n; k++) v = v << 8 | d[i + k]; return v; }
            // Only the size is read from the header; Android decodes the pixels and also accepts
            // formats such as GIF and WebP.
            if (d.Count >= 24 && d[0] == 137 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G') return new Bitmap(Be(16, 4), Be(20, 4));
            if (d.Count < 4 || d[0] != 0xFF || d[1] != 0xD8) return null;
            for (int i = 2; i + 9 < d.Count && d[i] == 0xFF; i += 2 + Be(i + 2, 2))
            {
                byte m = d[i + 1];
                if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) return new Bitmap(Be(i + 7, 2), Be(i + 5, 2));
            }
            return null;
        }

        public static Bitmap DecodeResource(Resources res, int id)
        {
            var data = res.OpenRawBytes(id);
            return data == null ? null : DecodeByteArray(data, 0, data.Length);
        }
    }

    public class DrawFilter : Java.Lang.Object { }

    public class PaintFlagsDrawFilter : DrawFilter
    {
        public PaintFlagsDrawFilter(PaintFlags clearBits, PaintFlags setBits) { }
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas() { }
        public Canvas(Bitmap bitmap) { }
        public DrawFilter DrawFilter { get; set; }
        /// <summary>
        /// The draw methods do nothing here, unlike Android's Canvas, which paints onto its bitmap.
        /// </summary>
        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint) { }
        public void DrawPath(Path path, Paint paint) { }
        public void DrawText(string text, float x, float y, Paint paint) { }
    }

    public class Paint : Java.Lang.Object
    {
        public enum Align { Left, Center, Right }
        public enum Cap { Butt, Round }
        public enum Join { Miter, Round }
        public enum Style { Fill, Stroke }

        public class FontMetrics : Java.Lang.Object
        {
            public float Top;
            public float Bottom;
        }

        public bool AntiAlias { get; set; }
        public bool Dither { get; set; }
        public Color Color { get; set; }
        public Cap StrokeCap { get; set; }
        public Join StrokeJoin { get; set; }
        public float StrokeWidth { get; set; }
        public Align TextAlign { get; set; }
        public float TextSize { get; set; } = 12;
        public void SetStyle(Style style) { }
        public void Set(Paint src) { Color = src.Color; TextSize = src.TextSize; AntiAlias = src.AntiAlias; TextAlign = src.TextAlign; }
        /// <summary>一行字的上下沿，按字号的比例</summary>
        public FontMetrics GetFontMetrics() => new FontMetrics { Top = -TextSize * 1.05f, Bottom = TextSize * 0.27f };
    }

    public class Path : Java.Lang.Object
    {
        public bool IsEmpty { get; private set; } = true;
        public void MoveTo(float x, float y) => IsEmpty = false;
        public void CubicTo(float x1, float y1, float x2, float y2, float x3, float y3) => IsEmpty = false;
        public void Rewind() => IsEmpty = true;
    }

    public class Rect : Java.Lang.Object
    {
        public Rect(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left, Top, Right, Bottom;
    }

    public class RectF : Java.Lang.Object
    {
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
        public void Set(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        /// <summary>
        /// Bounds are discarded here; Android's Drawable keeps them for drawing and getBounds.
        /// </summary>
        public void SetBounds(int left, int top, int right, int bottom) { }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; }
    }
}

namespace Android.Text
{
    public class TextPaint : Android.Graphics.Paint { }

    public static class TextUtils
    {
        public enum TruncateAt { Start, Middle, End }
    }
}
