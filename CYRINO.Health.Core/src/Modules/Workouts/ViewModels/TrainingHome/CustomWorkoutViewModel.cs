/*
 * Builds a training-home card from the first workout of a stored zone workout. The card shows the
 * workout's name, its duration in minutes and two fixed tags. Its command opens the cardio workout
 * screen for that workout's id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.TrainingHome
{
    public class CustomWorkoutViewModel : AlbevanViewModel
    {
        private string _duration;
        private string _title;
        private int _id;

        public CustomWorkoutViewModel(DBZoneWorkout dbWorkout)
        {
            // First() throws InvalidOperationException when the zone workout holds no workouts, so
            // at least one workout is required.
            var workout = dbWorkout.Workouts.First();
            Id = workout.Id;
            // Divides by 60 to show minutes. When Duration is an integer, the remainder is
            // dropped, so 1830 gives "30 min".
            Duration = $"{workout.Duration / 60} min";
            Title = workout.Name;
            Tags.Add(new TagTemplateViewModel(AppRes.Strings.WorkoutFocus.ToLower(), AppRes.ColorGuide.FocusTagBg));
            Tags.Add(new TagTemplateViewModel(WorkoutType.Cardio.ToString(), AppRes.ColorGuide.CategoryTagBg));
        }

        public List<ITagViewModel> Tags { get; } = new List<ITagViewModel>();

        /// <summary>
        /// Each read of this property builds a new command instance around the current Id.
        /// </summary>
        public ICommand GetStartedCommand
        {
            get
            {
                return new AlbevanCommand(
                    () =>
                    {
                        // Passes only the card's Id and ActivityType -1 as the navigation
                        // parameter.
                        var parameter = new CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr()
                        {
                            Id = Id,
                            ActivityType = -1
                        };
                        NavigationService.Navigate<CardioWorkoutViewModel, CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr>(parameter);
                    },
                    this.CanExecuteCommand());
            }
        }

        public int Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public string Duration
        {
            get { return _duration; }
            set { SetProperty(ref _duration, value); }
        }
    }
}
