/*
 * Turns one cardio zone workout template into a browse list item and, when the item is selected,
 * opens the cardio workout screen with the template's id.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using System;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse
{
    public class CardioWorkoutItemViewModel : WorkoutItemBaseViewModel
    {
        public DBZoneWorkout Workout { get; }

        public DBZoneWorkoutTemplate TemplateWorkout { get; }

        /// <summary>
        /// Id of the template's zone workout, while Id holds the template's own id.
        /// </summary>
        private int _parentId;

        public int ParentWorkOutId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentWorkOutId);
            }
        }

        public CardioWorkoutItemViewModel(DBZoneWorkoutTemplate template)
        {
            _parentId = template.ZoneWorkout.Id;
            Id = template.Id;
            string name = template.ZoneWorkout.Name;
            // Duration divided by 60, e.g. 1800 gives "30", which feeds Subtitle "30 min", the
            // name suffix and FormattedDuration "30:00".
            var durationInMinute = ((template.Duration) / 60).ToString();
            // Freeflow workouts show Unlimited and keep the bare name; FormattedDuration is still
            // set from the duration.
            if (template.ZoneWorkout.IsFreeflow)
            {
                Subtitle = AppRes.Strings.Unlimited;
                Name = name;
            }
            else
            {
                Subtitle = $"{durationInMinute} min";
                Name = $"{name} {durationInMinute}";
            }
            DateCreated = DateTime.UtcNow;
            WorkoutType = WorkoutType.Cardio;
            Workout = template.ZoneWorkout;
            TemplateWorkout = template;
            Description = template.Description;
            FormattedDuration = $"{durationInMinute}:00";
            DetailedDescription = template.ZoneWorkout.Description;

            FeaturedTag = PoolItem.Focus(AppRes.Strings.TotalBodyTag);
            // Tags already exists because the base constructor creates it before this body runs.
            Tags.Add(FeaturedTag);
            Tags.Add(PoolItem.Category(WorkoutType.Cardio));
        }

        public override void Selected()
        {
            // Passes the template id, not the zone workout id, together with ActivityType -1.
            var parameters = new CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr()
            {
                Id = Id,
                ActivityType = -1
            };

            NavigationService.Navigate<CardioWorkoutViewModel, CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr>(parameters);
        }
    }
}
