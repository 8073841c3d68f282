/*
 * Returns a new bitmap of the same size and config in which every pixel not exactly equal to
 * Color.Transparent is painted solid toColor. Half-transparent edge pixels therefore take
 * toColor's alpha. A null source returns null, and the source bitmap is not changed.
 */
using Android.Graphics;
using Android.Widget;
using CYRINO.Health.Core.Resources;


namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class ImageHelper
    {
        public static Bitmap ReplaceColor(this Bitmap src, XColor toColor)
        {
            if (src == null)
            {
                return null;
            }
            var width = src.Width;
            var height = src.Height;
            var pixels = new int[width * height];
            src.GetPixels(pixels, 0, width, 0, 0, width, height);
            for (var x = 0; x < pixels.Length; ++x)
            {
                // The test compares against the whole value 0, so a pixel with alpha 0 but
                // non-zero colour bits is still replaced.
                pixels[x] = pixels[x] != (int) Color.Transparent ? (int) Color.Argb(toColor.Alpha, toColor.Red, toColor.Green, toColor.Blue) : pixels[x];
            }
            var outBitmap = Bitmap.CreateBitmap(width, height, src.GetConfig());
            outBitmap.SetPixels(pixels, 0, width, 0, 0, width, height);
            return outBitmap;
        }
    }
}
