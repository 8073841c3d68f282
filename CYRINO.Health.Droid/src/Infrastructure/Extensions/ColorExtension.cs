/*
 * Converts between the shared XColor type and Android Color, channel by channel.
 */
using Android.Graphics;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Droid.Infrastructure.Extensions
{
    public static class ColorExtension
    {
        public static Color ToAndroidColor(this XColor color)
        {
            // A missing colour becomes fully transparent rather than throwing.
            if (color == null)
                return Color.Transparent;

            // The Android Color constructor takes red, green, blue and alpha in that order.
            return new Color(color.Red, color.Green, color.Blue, color.Alpha);
        }
        public static CYRINO.Health.Core.Resources.XColor GetCommonColor(this Color color)
        {
            return new CYRINO.Health.Core.Resources.XColor(color.R, color.G, color.B, color.A);
        }
    }
}
