using Android.Support.V4.App;
using Android.Util;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.CardioWorkout
{
    public static class FragmentExtensions
    {
        /// <summary>
        /// Converts a value in the given unit to pixels with the fragment's display metrics.
        /// </summary>
        public static float TypedValueToPixel(this Fragment fragment, ComplexUnitType unit, float value)
        {
            return TypedValue.ApplyDimension(unit, value, fragment.Resources.DisplayMetrics);
        }
    }
}
