// Stands in for Android.Graphics.Paint, Canvas, Bitmap, BitmapFactory, Matrix, Path, Shader and its
// gradients, Xfermode: paint keeps its settings and measures text by character count (nothing is drawn).
using System;
using System.IO;
using System.Threading.Tasks;

namespace Android.Graphics
{
    public class Paint : Java.Lang.Object
    {
        public Paint() { }
        public Paint(PaintFlags flags) { AntiAlias = (flags & PaintFlags.AntiAlias) != 0; }
        public Paint(Paint paint) { Color = paint.Color; TextSize = paint.TextSize; StrokeWidth = paint.StrokeWidth; AntiAlias = paint.AntiAlias; Typeface = paint.Typeface; }

        public Color Color { get; set; } = Color.Black;
        public PaintFlags Flags { get; set; }
        public bool SubpixelText { get; set; }
        public bool UnderlineText { get; set; }
        public float TextSize { get; set; } = 12;
        public float StrokeWidth { get; set; }
        public bool AntiAlias { get; set; }
        public Align TextAlign { get; set; }
        public Cap StrokeCap { get; set; }
        public Typeface Typeface { get; private set; }
        public Shader Shader { get; private set; }
        public float LetterSpacing { get; set; }
        public Style GetStyle() => style;
        Style style = Style.Fill;
        public void SetStyle(Style value) => style = value;
        public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;
        public Shader SetShader(Shader shader) => Shader = shader;
        public Xfermode SetXfermode(Xfermode xfermode) => xfermode;
        public void SetARGB(int a, int r, int g, int b) => Color = Color.Argb(a, r, g, b);

        // Text is measured as if each character were half the text size wide.
        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize / 2;

        public void GetTextBounds(string text, int start, int end, Rect bounds) =>
            bounds.Set(0, (int)-TextSize, (int)MeasureText(text.Substring(start, end - start)), 0);

        public FontMetrics GetFontMetrics() => new FontMetrics { Ascent = -TextSize * 0.8f, Descent = TextSize * 0.2f, Top = -TextSize, Bottom = TextSize * 0.25f };
        public float Ascent() => -TextSize * 0.8f;
        public float Descent() => TextSize * 0.2f;

        public enum Align { Left, Center, Right }
        public enum Cap { Butt, Round, Square }
        public enum Style { Fill, Stroke, FillAndStroke }

        public class FontMetrics : Java.Lang.Object
        {
            public float Ascent, Descent, Top, Bottom;
        }

        public class FontMetricsInt : Java.Lang.Object
        {
            public int Ascent, Descent, Top, Bottom;
        }
    }

    [Flags]
    public enum PaintFlags { AntiAlias = 1, FilterBitmap = 2, Dither = 4, UnderlineText = 8, StrikeThruText = 16, SubpixelText = 128 }

    public class Canvas : Java.Lang.Object
    {
        public Canvas() { }
        public Canvas(Bitmap bitmap) { Width = bitmap.Width; Height = bitmap.Height; }

        public int Width { get; }
        public int Height { get; }
        public Rect ClipBounds => new Rect(0, 0, Width, Height);
        public void DrawArc(RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint) { }
        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) { }
        public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint) { }
        public void DrawColor(Color color) { }
        public void DrawColor(Color color, PorterDuff.Mode mode) { }
        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) { }
        public void DrawPath(Path path, Paint paint) { }
        public void DrawRect(RectF rect, Paint paint) { }
        public void DrawRect(Rect rect, Paint paint) { }
        public void DrawRect(float left, float top, float right, float bottom, Paint paint) { }
        public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint) { }
        public void DrawRoundRect(float left, float top, float right, float bottom, float rx, float ry, Paint paint) { }
        public void DrawText(string text, float x, float y, Paint paint) { }
        public void DrawText(Java.Lang.ICharSequence text, int start, int end, float x, float y, Paint paint) { }
        public void DrawText(string text, int start, int end, float x, float y, Paint paint) { }
        public void DrawCircle(float cx, float cy, float radius, Paint paint) { }
        public int Save() => 1;
        public void Restore() { }
        public void Scale(float sx, float sy) { }
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        Bitmap(int width, int height) { Width = width; Height = height; }

        public int Width { get; }
        public int Height { get; }
        public bool IsRecycled { get; private set; }
        public void Recycle() => IsRecycled = true;

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);
        public static Bitmap CreateBitmap(Bitmap source) => new Bitmap(source.Width, source.Height);
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height) => new Bitmap(width, height);
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter) => new Bitmap(width, height);
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(dstWidth, dstHeight);
        internal static Bitmap Of(int width, int height) => new Bitmap(width, height);

        public Config GetConfig() => Config.Argb8888;
        public void GetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height) { }
        public void SetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height) { }
        public Task<bool> CompressAsync(CompressFormat format, int quality, Stream stream) => Task.FromResult(true);

        public sealed class Config : Java.Lang.Object
        {
            Config() { }
            public static Config Argb8888 { get; } = new Config();
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            CompressFormat() { }
            public static CompressFormat Jpeg { get; } = new CompressFormat();
            public static CompressFormat Png { get; } = new CompressFormat();
        }
    }

    // Pictures are not decoded: a file that exists gives a 1 x 1 bitmap, any other gives null.
    public static class BitmapFactory
    {
        public static Bitmap DecodeFile(string pathName) => File.Exists(pathName) ? Bitmap.Of(1, 1) : null;
        public static Task<Bitmap> DecodeFileAsync(string pathName) => Task.FromResult(DecodeFile(pathName));
    }

    public class Matrix : Java.Lang.Object
    {
        public const int MscaleX = 0, MskewX = 1, MtransX = 2, MskewY = 3, MscaleY = 4, MtransY = 5;
        readonly float[] values = { 1, 0, 0, 0, 1, 0, 0, 0, 1 };

        public Matrix() { }
        public Matrix(Matrix src) { src?.GetValues(values); }

        public void GetValues(float[] v) => Array.Copy(values, v, 9);
        public void SetValues(float[] v) => Array.Copy(v, values, 9);
        public void Set(Matrix src) => src.GetValues(values);
        public void Reset() => SetValues(new float[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 });
        public bool PreTranslate(float dx, float dy) { values[MtransX] += dx * values[MscaleX]; values[MtransY] += dy * values[MscaleY]; return true; }
        public bool PostTranslate(float dx, float dy) { values[MtransX] += dx; values[MtransY] += dy; return true; }
        public bool PostScale(float sx, float sy) => PostScale(sx, sy, 0, 0);

        public bool PostScale(float sx, float sy, float px, float py)
        {
            values[MscaleX] *= sx; values[MskewX] *= sx; values[MtransX] = (values[MtransX] - px) * sx + px;
            values[MskewY] *= sy; values[MscaleY] *= sy; values[MtransY] = (values[MtransY] - py) * sy + py;
            return true;
        }

        public void SetScale(float sx, float sy) { Reset(); values[MscaleX] = sx; values[MscaleY] = sy; }
        public void SetScale(float sx, float sy, float px, float py) { SetScale(sx, sy); values[MtransX] = px - sx * px; values[MtransY] = py - sy * py; }
    }

    public class Path : Java.Lang.Object
    {
        public Path() { }
        public Path(Path src) { }
        public void RLineTo(float dx, float dy) { }
        public void ArcTo(float left, float top, float right, float bottom, float startAngle, float sweepAngle, bool forceMoveTo) { }
        public void Transform(Matrix matrix) { }
        public void MoveTo(float x, float y) { }
        public void LineTo(float x, float y) { }
        public void QuadTo(float x1, float y1, float x2, float y2) { }
        public void CubicTo(float x1, float y1, float x2, float y2, float x3, float y3) { }
        public void Close() { }
        public void Reset() { }
    }

    public class Shader : Java.Lang.Object
    {
        public enum TileMode { Clamp, Repeat, Mirror }
    }

    public class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, int color0, int color1, TileMode tile) { }
        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile) { }
        public LinearGradient(float x0, float y0, float x1, float y1, Color color0, Color color1, TileMode tile) { }
    }

    public class Xfermode : Java.Lang.Object
    {
    }

    public class PorterDuffXfermode : Xfermode
    {
        public PorterDuffXfermode(PorterDuff.Mode mode) { }
    }
}
