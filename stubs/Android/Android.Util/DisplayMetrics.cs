// Stands in for Android.Util.DisplayMetrics: a 360 x 640 dp screen at density 1.
namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 1;
        public float ScaledDensity { get; set; } = 1;
        public int DensityDpi { get; set; } = 160;
        public int WidthPixels { get; set; } = 360;
        public int HeightPixels { get; set; } = 640;
        public float Xdpi { get; set; } = 160;
    }
}
