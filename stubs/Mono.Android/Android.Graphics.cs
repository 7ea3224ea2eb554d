// Stand-in for Android (the phone and its OS): Android.Graphics and Android.Util, only the members the app calls.
// Pictures are kept as their bytes and size; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb) { ToArgb_ = argb; }
        public Color(int r, int g, int b) : this(unchecked((int)0xff000000) | (r & 255) << 16 | (g & 255) << 8 | (b & 255)) { }
        public Color(int r, int g, int b, int a) : this((a & 255) << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255)) { }
        readonly int ToArgb_;
        public static Color Rgb(int r, int g, int b) => new Color(r, g, b);
        /// <summary>
        /// Three or four hex digits are doubled, so "#f0a" becomes ff00aa and then gets opaque
        /// alpha. Android accepts only six or eight digits, plus names such as "red", which throw
        /// here.
        /// </summary>
        public static Color ParseColor(string s)
        {
            s = s.TrimStart('#');
            if (s.Length == 3 || s.Length == 4) s = string.Concat(System.Linq.Enumerable.Select(s, c => new string(c, 2)));
            uint v = Convert.ToUInt32(s, 16);
            if (s.Length == 6) v |= 0xff000000;
            return new Color(unchecked((int)v));
        }
        public static implicit operator int(Color c) => c.ToArgb_;
        public override string ToString() => "#" + ((uint)ToArgb_).ToString("X8");
        public static Color Transparent => new Color(0);
        public static Color Black => new Color(unchecked((int)0xff000000));
        public static Color White => new Color(unchecked((int)0xffffffff));
        public static Color Red => new Color(unchecked((int)0xffff0000));
        public static Color Green => new Color(unchecked((int)0xff008000));
        public static Color Yellow => new Color(unchecked((int)0xffffff00));
        public static Color LightGray => new Color(unchecked((int)0xffd3d3d3));
        public static Color DarkerGray => new Color(unchecked((int)0xffaaaaaa));
        public static Color Azure => new Color(unchecked((int)0xfff0ffff));
    }

    public class Point : Java.Lang.Object
    {
        public int X;
        public int Y;
        public Point() { }
        public Point(int x, int y) { X = x; Y = y; }
    }

    public class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
    }

    [Flags]
    public enum PaintFlags { AntiAlias = 1, UnderlineText = 8, StrikeThruText = 16, FakeBoldText = 32 }

    public class Typeface : Java.Lang.Object
    {
        public static readonly Typeface Monospace = new Typeface();
    }

    public class Paint : Java.Lang.Object
    {
        public Paint() { }
        public Paint(PaintFlags flags) { Flags = flags; }
        public PaintFlags Flags { get; set; }
        public ColorFilter ColorFilter { get; set; }
        public ColorFilter SetColorFilter(ColorFilter filter) => ColorFilter = filter;
    }

    public class ColorFilter : Java.Lang.Object { }

    public class ColorMatrix : Java.Lang.Object
    {
        public ColorMatrix() { }
        public ColorMatrix(float[] src) { Values = (float[])src.Clone(); }
        internal float[] Values;
        public float Saturation { get; private set; } = 1;
        public void SetSaturation(float sat) => Saturation = sat;
    }

    public class ColorMatrixColorFilter : ColorFilter
    {
        public ColorMatrixColorFilter(ColorMatrix matrix) { Matrix = matrix; }
        public ColorMatrixColorFilter(float[] array) { Matrix = new ColorMatrix(array); }
        public ColorMatrix Matrix { get; }
    }

    /// <summary>A picture: its size and, when read from bytes or a file, those bytes.</summary>
    public class Bitmap : Java.Lang.Object
    {
        internal byte[] Bytes;
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public bool IsRecycled { get; private set; }
        /// <summary>
        /// Four bytes per pixel for every config, whereas Android's Rgb565 bitmaps use two.
        /// </summary>
        public int RowBytes => Width * 4;
        /// <summary>The pixels are not decoded on the stand-in: every pixel reads white.</summary>
        public int GetPixel(int x, int y) => unchecked((int)0xffffffff);
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap { Width = width, Height = height };
        /// <summary>
        /// Format and quality are ignored. The bytes the picture was decoded from are written
        /// unchanged, and a bitmap made by CreateBitmap writes nothing; Android encodes the pixels.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            var b = Bytes ?? new byte[0];
            stream.Write(b, 0, b.Length);
            return true;
        }
        public sealed class Config : Java.Lang.Object
        {
            public static readonly Config Rgb565 = new Config();
        }
        public sealed class CompressFormat : Java.Lang.Object
        {
            public static readonly CompressFormat Jpeg = new CompressFormat(), Png = new CompressFormat();
        }
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds;
            public int InSampleSize = 1;
            public int OutWidth;
            public int OutHeight;
            public int InDensity;
            public int InTargetDensity;
        }
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => DecodeByteArray(data, offset, length, null);
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
        {
            if (data == null || length <= 0) return null;
            var bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            var (w, h) = Size(bytes);
            if (opts != null) { opts.OutWidth = w; opts.OutHeight = h; if (opts.InJustDecodeBounds) return null; }
            if (w == 0) return null;
            // Any sample size divides the size directly, so 3 turns 300 into 100. Android rounds
            // it down to a power of two, so 3 acts as 2. InDensity and InTargetDensity are
            // ignored.
            int s = Math.Max(1, opts?.InSampleSize ?? 1);
            return new Bitmap { Bytes = bytes, Width = w / s, Height = h / s };
        }
        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);
        public static Bitmap DecodeFile(string pathName, Options opts) => File.Exists(pathName) ? DecodeByteArray(File.ReadAllBytes(pathName), 0, (int)new FileInfo(pathName).Length, opts) : null;

        /// <summary>Reads the width and height of a PNG, JPEG or GIF; (0, 0) if the bytes are none of these.</summary>
        static (int, int) Size(byte[] b)
        {
            if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P') return (b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
            if (b.Length > 10 && b[0] == 'G' && b[1] == 'I') return (b[6] | b[7] << 8, b[8] | b[9] << 8);
            if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    int marker = b[i + 1], len = b[i + 2] << 8 | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                        return (b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6]);
                    i += 2 + len;
                }
            }
            return (0, 0);
        }
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas() { }
        public Canvas(Bitmap bitmap) { }
        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) { }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        internal int ResourceId;
        public ICallback Callback { get; set; }
        public interface ICallback : Android.Runtime.IJavaObject { }
        public Rect Bounds { get; private set; } = new Rect();
        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);
        public virtual void Draw(Canvas canvas) { }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
    }
}

namespace Android.Content.Res
{
    public class AssetManager : Java.Lang.Object
    {
        public System.IO.Stream Open(string fileName) => System.IO.File.OpenRead(System.IO.Path.Combine(StandIn.Device.AssetsFolder, fileName));
    }
}

namespace Android.Util
{
    public interface IAttributeSet : Android.Runtime.IJavaObject { }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// A fixed width, whereas Android gives the screen's real width.
        /// </summary>
        public int WidthPixels = 1080;
    }

    /// <summary>The phone's log: lines on standard error.</summary>
    public static class Log
    {
        /// <summary>
        /// Returns 0, whereas Android's Log methods return the number of bytes written.
        /// </summary>
        static int Write(string level, string tag, string msg) { Console.Error.WriteLine(level + "/" + tag + ": " + msg); return 0; }
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);
    }
}
