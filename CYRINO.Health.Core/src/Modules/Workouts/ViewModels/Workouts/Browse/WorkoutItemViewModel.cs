/*
 * Turns a stored strength workout record into a browse-list item and decides where selecting it
 * navigates. The constructor copies the id, name and creation date, and builds a subtitle and a
 * tag list from the record's tags. It also records whether the record's Type is 3. Selected later
 * reads that flag to choose between the no-heart-rate cardio screen and the strength details
 * screen, passing the same Id to either.
 */
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using System.Linq;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.History.Messages;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using MvvmCross.Plugins.Messenger;
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Favorites.Messages;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using MvvmCross.Platform.WeakSubscription;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse
{
    public class WorkoutItemViewModel: WorkoutItemBaseViewModel
    {
        public WorkoutItemViewModel(DBWorkout workout):base()
        {
            Id = workout.Id;
            Name = workout.Name;
            // Only the first tag of the difficulty type is used: with Duration 45 and a tag value
            // of Hard the subtitle reads "45 min - Hard", and without such a tag it reads just "45
            // min".
            var durationTag = workout.Tags.FirstOrDefault(t => t.type == Constants.DIFFICULTY_TAG_NAME);

            if (durationTag == null)
            {
                Subtitle = string.Format("{0} min", workout.Duration);
            }
            else
            {
                Subtitle = string.Format("{0} min - {1}", workout.Duration, durationTag.value);
            }

            DateCreated = workout.DateCreated;

            WorkoutType = WorkoutType.Strength;

            var muscleGroupTag = workout.Tags.FirstOrDefault(t => t.type == Constants.MUSCLE_GROUP_TAG_NAME);

            // When a muscle-group tag is present, it is exposed as FeaturedTag and also placed
            // first in Tags, ahead of the category tag that every item gets.
            if (muscleGroupTag != null)
            {
                FeaturedTag = PoolItem.Focus(muscleGroupTag.value);
                Tags.Add(FeaturedTag);
            }
           
            Tags.Add(PoolItem.Category(WorkoutType.Strength));

            WithoutCardioMonitor = workout.Type == 3;
        }

     

        public override void Selected()
        {
            // The flag set in the constructor picks the screen, and the cardio parameter is given
            // ActivityType -1 along with the workout Id.
            if (WithoutCardioMonitor)
            {
                var data = new CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr {Id = Id,ActivityType = -1};
                NavigationService.Navigate<CardioWorkoutWithoutHRViewModel, CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr>(data);

            }
            else
            {
                var parameters = new StrengthWorkoutDetailsViewModel.Parameters { WorkoutId = Id };
                NavigationService.Navigate<StrengthWorkoutDetailsViewModel, StrengthWorkoutDetailsViewModel.Parameters>(parameters);
            }

        }
    }


}
