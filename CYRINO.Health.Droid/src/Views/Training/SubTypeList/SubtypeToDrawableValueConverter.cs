/*
 * Binding converter that turns a WorkoutSubType into the drawable resource ID for its icon.
 * Several subtypes share a drawable: Circuit and Plyometric, CoreStability and Stretching,
 * Calisthenics and StriationsBand, Dumbbell and Kettlebell, and Powerball and Sandbag.
 */
using System;
using System.Globalization;
using CYRINO.Health.Core.Enums;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Views.Training.SubTypeList
{
    public class SubtypeToDrawableValueConverter : MvxValueConverter<WorkoutSubType, int>
    {
        protected override int Convert(WorkoutSubType value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starts at 0, so any subtype without a case, such as unknown, yields 0, which is not
            // a valid resource ID.
            var id = 0;
            switch (value)
            {
                // Each case sets the ID and breaks. A subtype added without a case falls back to 0
                // rather than throwing, unlike the card converters, which throw
                // NotSupportedException.
                case WorkoutSubType.AirBag:
                    id = Resource.Drawable.workout_31_air_2;
                    break;
                case WorkoutSubType.Barbell:
                    id = Resource.Drawable.ic_barbell;
                    break;
                case WorkoutSubType.BodyBar:
                    id = Resource.Drawable.workout_31_intermediate;
                    break;
                case WorkoutSubType.BodyMasterball:
                    id = Resource.Drawable.workout_31_ball;
                    break;
                case WorkoutSubType.Calisthenics:
                    id = Resource.Drawable.workout_31_cross;
                    break;
                case WorkoutSubType.Circuit:
                    id = Resource.Drawable.workout_31_shuffle;
                    break;
                case WorkoutSubType.CoreStability:
                    id = Resource.Drawable.workout_31_bend;
                    break;
                case WorkoutSubType.CoreDevices:
                    id = Resource.Drawable.workout_31_airboard_2;
                    break;
                case WorkoutSubType.Dumbbell:
                    id = Resource.Drawable.workout_31_run_2;
                    break;
                case WorkoutSubType.Kettlebell:
                    id = Resource.Drawable.workout_31_run_2;
                    break;
                case WorkoutSubType.Plyometric:
                    id = Resource.Drawable.workout_31_shuffle;
                    break;
                case WorkoutSubType.Powerball:
                    id = Resource.Drawable.workout_31_freehand;
                    break;
                case WorkoutSubType.Stretching:
                    id = Resource.Drawable.workout_31_bend;
                    break;
                case WorkoutSubType.StriationsBand:
                    id = Resource.Drawable.workout_31_cross;
                    break;
                case WorkoutSubType.Sandbag:
                    id = Resource.Drawable.workout_31_freehand;
                    break;

                //default: no image for sub.type == unknown
            }   

            return id;
        }
    }
}
