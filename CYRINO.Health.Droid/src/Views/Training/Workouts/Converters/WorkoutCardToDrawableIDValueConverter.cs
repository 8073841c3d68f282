/*
 * Maps a WorkoutCard to its thumbnail drawable ID. The four listed cards have fixed images, and
 * any other value throws NotSupportedException naming the enum and the value.
 */
using System;
using System.Globalization;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Select;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Converters
{
    public class WorkoutCardToDrawableIDValueConverter : MvxValueConverter<WorkoutCard, int>
    {
        protected override int Convert(WorkoutCard value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case WorkoutCard.FindTemplates:
                    return Resource.Drawable.workout_12_thumb_find_workouts;
                case WorkoutCard.CreateWorkout:
                    return Resource.Drawable.workout_12_thumb_create_workout;
                case WorkoutCard.Browse:
                    return Resource.Drawable.workout_12_thumb_browse_workout;
                case WorkoutCard.MyWorkouts:
                    // MyWorkouts uses the workout-videos thumbnail, and FindTemplates shares its
                    // image with the FindWorkout training card.
                    return Resource.Drawable.workout_12_thumb_workout_videos;    
                default:
                    throw new NotSupportedException(string.Format("{0} value of {1} is not supported.",
                                                                  nameof(WorkoutCard), value.ToString()));
            }
        }
    }
}
