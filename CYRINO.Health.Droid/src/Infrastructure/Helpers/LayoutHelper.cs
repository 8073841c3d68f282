/*
 * Parses corner-radius strings into eight-float radii arrays of x and y pairs for four corners,
 * and sets margins on views. One value means a uniform radius in dp, converted to pixels. Four
 * values give one radius per corner, taken as given. Any other count is copied straight into the
 * array.
 */
using System;
using System.Linq;
using Android.Runtime;
using Android.Views;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class LayoutHelper
    {
        public const int DefaultCornerRadiusInDp = 2;
        private const int CommonCornerRadius = 1;

        public static float[] GetCornerRadii(string roundedCornerString, int defaultRadiusInDp = DefaultCornerRadiusInDp)
        {
            var roundedCorners = new float[8];
            if (string.IsNullOrEmpty(roundedCornerString))
            {
                return ConvertToCornerRadii(defaultRadiusInDp);
            }

            // Spaces are removed before each part is converted; a part that is not a number makes
            // Convert.ToSingle throw.
            var corners = roundedCornerString.Split(",".ToArray()).Select(x => Convert.ToSingle(x.Replace(" ", ""))).ToArray();
            int length = corners.Length;
            switch (length)
            {
                // A single value is truncated to int and converted from dp to pixels. Example: "4"
                // at density 2.0 gives 8 px in all eight slots; "0" gives zeros.
                case CommonCornerRadius:
                    roundedCorners = ConvertToCornerRadii((int)corners.FirstOrDefault());
                    break;
                // Each value fills both the x and y slot of its corner and is not converted from
                // dp. Example: "1,2,3,4" gives {1,1,2,2,3,3,4,4}.
                case 4:
                    for (var i = 0; i < corners.Length; i++)
                    {
                        roundedCorners[i*2] = corners[i];
                        roundedCorners[i * 2 + 1] = corners[i];
                    }
                    break;
                default:
                    // Other counts are copied raw up to eight entries; missing slots stay 0 and
                    // extra values are ignored.
                    for (var i = 0; i < roundedCorners.Length && i < corners.Length; i++)
                    {
                        roundedCorners[i] = corners[i];
                    }
                    break;
            }
            return roundedCorners;
        }

        /// <summary>
        /// A zero radius returns the supplied defaultRadius array itself, not a copy.
        /// </summary>
        public static float[] ConvertToCornerRadii(int radius, float[] defaultRadius)
        {
            return radius == 0 ? defaultRadius : GetConvertedCorners(radius);
        }

        /// <summary>
        /// A zero radius is replaced by defaultRadius before being converted to pixels.
        /// </summary>
        public static float[] ConvertToCornerRadii(int radius, int defaultRadius = 0)
        {
            if (radius == 0)
            {
                radius = defaultRadius;
            }
            return GetConvertedCorners(radius);
        }

        /// <summary>
        /// Converts the radius from dp to pixels once, through the application context, and writes
        /// that value into the array with the ForEach extension.
        /// </summary>
        private static float[] GetConvertedCorners(int radius)
        {
            var roundedCorners = new float[8];
            var cornerDp = DimensionHelper.DpToPixels(radius);
            roundedCorners.ForEach((corner, v) =>
            {
                roundedCorners[v] = cornerDp;
            });
            return roundedCorners;
        }

        public static void SetMargins(this View v, int l, int t, int r, int b)
        {
            // Views whose layout params do not support margins are left as they are; the margins
            // are pixel values, used as given.
            if (!(v.LayoutParameters is ViewGroup.MarginLayoutParams p)) return;
            p.SetMargins(l, t, r, b);
            v.RequestLayout();
        }
    }
}
