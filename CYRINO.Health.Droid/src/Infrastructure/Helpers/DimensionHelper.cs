/*
 * Converts sp and dp values to pixels with TypedValue.ApplyDimension against a Resources' display
 * metrics. Overloads take a Resources, a Context, or fall back to the application context.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class DimensionHelper
    {
        public static float SpToPixels(Resources resources, float sp)
        {
            // sp scales with screen density and with the user's font-size setting.
            return TypedValue.ApplyDimension(ComplexUnitType.Sp, sp, resources.DisplayMetrics);
        }

        public static float SpToPixels(this Context context, float sp)
        {
            return SpToPixels(context.Resources, sp);
        }

        public static float SpToPixels(float sp)
        {
            return SpToPixels(Application.Context.Resources, sp);
        }

        public static float DpToPixels(this Resources resources, float dp)
        {
            // dp scales with density only. Example: 16 dp at density 2.0 gives 32 px.
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, resources.DisplayMetrics);
        }

        public static float DpToPixels(this Context context, float dp)
        {
            return DpToPixels(context.Resources, dp);
        }

        public static float DpToPixels(float dp)
        {
            return DpToPixels(Application.Context, dp);
        }
    }
}
