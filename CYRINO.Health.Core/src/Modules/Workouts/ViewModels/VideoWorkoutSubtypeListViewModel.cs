/*
 * Sets up the Browse Videos subtype list. It sets the header name and a platform-specific image
 * name, and builds eight subtypes sorted by display name. Its click command turns the chosen
 * subtype into predefined class-type filters for VideoListViewModel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Video.ViewModels.Filters.Models;
using CYRINO.Health.Core.Modules.Video.ViewModels.Overview;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels
{
    public class VideoWorkoutSubtypeListViewModel : WorkoutSubtypeListViewModel
    {
        public override System.Threading.Tasks.Task Initialize()
        {
            Name = AppRes.Strings.BrowseVideos;

            Image = AppRes.Platform == PlatformType.Android
                ? "trainingVideos".ToLower()
                : "image_training_videos";

            var itmes = new List<SubtypeWorkoutItem>()
            {
                new SubtypeWorkoutItem(WorkoutSubType.BarreDance),
                new SubtypeWorkoutItem(WorkoutSubType.Cardio),
                new SubtypeWorkoutItem(WorkoutSubType.Flexibility),
                new SubtypeWorkoutItem(WorkoutSubType.Kickboxing),
                new SubtypeWorkoutItem(WorkoutSubType.Strength),
                new SubtypeWorkoutItem(WorkoutSubType.YogaPilates),
                new SubtypeWorkoutItem(WorkoutSubType.CoreStrength){ Name = "Core"},
                new SubtypeWorkoutItem(WorkoutSubType.CardioStrength)
            };

            // OrderBy uses the default string comparer, so the screen order follows the names,
            // including the "Core" override, not the order listed above.
            Items = itmes.OrderBy(x => x.Name).ToList();

            return base.Initialize();
        }

        public override ICommand ItemClickCommand
        {
            get
            {
                // A new command is created on each read, and the navigation it starts is not
                // awaited.
                return new MvxCommand<SubtypeWorkoutItem>(item =>
                {
                    var param = new VideoListViewModel.VideoListViewModelParameters
                    {
                        PredefinedClassTypes = new List<HealthFitnessFilterParameter>()
                    };

                    // One filter is added for each name from GetFilter, and each is tagged with
                    // the same subtype. An empty result navigates with an empty filter list.
                    foreach (var name in item.SubType.GetFilter())
                    {
                        var filter = new HealthFitnessFilterParameter();

                        filter.Name = name;
                        // The Id comes from the name's string hash, so equal names within one
                        // process get equal Ids.
                        filter.Id = filter.Name.GetHashCode();
                        filter.SubType = item.SubType;
                        param.PredefinedClassTypes.Add(filter);
                    }

                    NavigationService.Navigate<VideoListViewModel, VideoListViewModel.VideoListViewModelParameters>(param);
                });
            }
        }


    }
}
