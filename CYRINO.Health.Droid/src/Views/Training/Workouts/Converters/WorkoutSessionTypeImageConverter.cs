/*
 * Converts a workout session type into a drawable resource id for bindings. The parameter is
 * parsed once into a flag, then a switch picks that type's artwork, and the flag chooses between
 * the background and the icon variant.
 */
using System;
using System.Globalization;
using CYRINO.Health.Core.Enums;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Converters
{
    /// <summary>
    /// Maps a session type to its icon, or to its background image when the parameter is true.
    /// </summary>
    public class WorkoutSessionTypeImageConverter : MvxValueConverter<WorkoutSessionType, int>
    {
        /// <summary>
        /// Returns an Android drawable resource id, not a loaded image, so the bound view has to
        /// resolve it.
        /// </summary>
        protected override int Convert(WorkoutSessionType value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is required and must parse as "true" or "false". A null parameter or
            // any other text throws.
            bool isBackground = bool.Parse(parameter.ToString());
            // Every branch tests the same flag, so a type's icon and background always come as a
            // matching pair. A new session type needs both drawables and its own case here.
            switch (value)
            {
                // Example: Cycling with the parameter "true" returns workout_31_bike_background,
                // and with "false" it returns workout_31_bike. Some drawable names differ from the
                // enum names: bike, run and walk.
                case WorkoutSessionType.Cycling:
                    return isBackground ? Resource.Drawable.workout_31_bike_background : Resource.Drawable.workout_31_bike;
                case WorkoutSessionType.Elliptical:
                    return isBackground ? Resource.Drawable.workout_31_elliptical_background : Resource.Drawable.workout_31_elliptical;
                case WorkoutSessionType.Rowing:
                    return isBackground ? Resource.Drawable.workout_31_rowing_background : Resource.Drawable.workout_31_rowing;
                case WorkoutSessionType.Cardio:
                    return isBackground ? Resource.Drawable.workout_31_cardio_background : Resource.Drawable.workout_31_cardio;
                case WorkoutSessionType.Triathlon:
                    return isBackground ? Resource.Drawable.workout_31_triathlon_background : Resource.Drawable.workout_31_triathlon;
                case WorkoutSessionType.Climbing:
                    return isBackground ? Resource.Drawable.workout_31_climbing_background : Resource.Drawable.workout_31_climbing;
                case WorkoutSessionType.Functional:
                    return isBackground ? Resource.Drawable.workout_31_functional_background : Resource.Drawable.workout_31_functional;
                case WorkoutSessionType.Hiit:
                    return isBackground ? Resource.Drawable.workout_31_hiit_background : Resource.Drawable.workout_31_hiit;
                case WorkoutSessionType.Running:
                    return isBackground ? Resource.Drawable.workout_31_run_background : Resource.Drawable.workout_31_run;
                case WorkoutSessionType.Strength:
                    return isBackground ? Resource.Drawable.workout_31_strength_background : Resource.Drawable.workout_31_strength;
                case WorkoutSessionType.Walking:
                    return isBackground ? Resource.Drawable.workout_31_walk_background : Resource.Drawable.workout_31_walk;
                // Unknown session types fall back to the cardio images.
                default:
                    // These are the same ids as the Cardio case, so an unlisted type shows exactly
                    // as a cardio session does.
                    return isBackground ? Resource.Drawable.workout_31_cardio_background : Resource.Drawable.workout_31_cardio;
            }
        }
    }
}
