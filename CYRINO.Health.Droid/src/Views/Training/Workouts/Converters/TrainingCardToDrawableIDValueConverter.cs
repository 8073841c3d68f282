/*
 * Maps a TrainingCardsEnum card to its thumbnail drawable ID for binding. Each of the seven listed
 * cards has a fixed image, and any other value throws NotSupportedException.
 */
using CYRINO.Health.Core.Modules.Workouts.Enums;
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Converters
{
    public class TrainingCardToDrawableIDValueConverter : MvxValueConverter<TrainingCardsEnum, int>
    {
        protected override int Convert(TrainingCardsEnum value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case TrainingCardsEnum.FindWorkout:
                    return Resource.Drawable.workout_12_thumb_find_workouts;
                case TrainingCardsEnum.WorkoutVideos:
                    return Resource.Drawable.workout_12_thumb_workout_videos;
                case TrainingCardsEnum.MyWorkouts:
                    return Resource.Drawable.workout_12_thumb_my_workouts;
                case TrainingCardsEnum.StrengthTraining:
                    return Resource.Drawable.workout_12_thumb_strength_training;
                case TrainingCardsEnum.ViewAllVideos:
                    return Resource.Drawable.workout_12_thumb_thumb_load_more;
                case TrainingCardsEnum.ZoneCardioWorkouts:
                    // ZoneCardioWorkouts and Plans use drawables outside the workout_12 thumbnail
                    // set.
                    return Resource.Drawable.dashboard_15_click_arm_fitness;

                case TrainingCardsEnum.Plans:
                    return Resource.Drawable.FindPlans;

                default:
                    // The message reads, for example, "TrainingCardsEnum value of X is not
                    // supported.", with the value's name in place of X. A new card must get a case
                    // here before it can be displayed.
                    throw new NotSupportedException(string.Format("{0} value of {1} is not supported.",
                                                                  nameof(TrainingCardsEnum), value.ToString()));
            }
        }
    }
}
