/*
 * Lists four strength focuses. On a tap, the chosen subtype is turned into a list of workout ids
 * taken from the Focus filter group, and the strength browser opens with those ids and that focus
 * already chosen. The filter data and the chosen filters live in static TrainingFilterViewModel
 * caches shared with other screens. Filters are fetched only while the cache is empty, and
 * OnBackPressed clears both caches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Enums;
using CYRINO.Health.Core.Modules.Workouts.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Models.Filter;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Filters;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels.Filters;


namespace CYRINO.Health.Core.Modules.Workouts.ViewModels
{
    public class StrengthWorkoutSubtypeListViewModel : WorkoutSubtypeListViewModel
    {
        private readonly IWorkoutDataManager _workoutDataManager;

        public StrengthWorkoutSubtypeListViewModel(IWorkoutDataManager workoutDataManager)
        {
            _workoutDataManager = workoutDataManager;
        }

        public override Task Initialize()
        {
            Name = AppRes.Strings.StrengthWorkouts;
            Image = AppRes.Platform == PlatformType.Android ? "trainingWorkoutsImage".ToLower() : "image_training_workouts";
            Items = new List<SubtypeWorkoutItem>
                {
                    new SubtypeWorkoutItem(WorkoutSubType.CoreStrength),
                    new SubtypeWorkoutItem(WorkoutSubType.LowerBody),
                    new SubtypeWorkoutItem(WorkoutSubType.TotalBody),
                    new SubtypeWorkoutItem(WorkoutSubType.UpperBody),
                };

            return base.Initialize();
        }

        public override ICommand ItemClickCommand
        {
            get
            {
                return new AlbevanCommand<SubtypeWorkoutItem>(
                    async item =>
                {
                    // The blocking loader stays up while the filters load and navigation runs.
                    ShowBlockingLoader = true;
                    try
                    {
                    var ids = new List<string>();
                    if (TrainingFilterViewModel.CachedDbFilters == null)
                    {
                        TrainingFilterViewModel.CachedDbFilters = await _workoutDataManager.GetWorkoutFilters(WorkoutRequestType.Strength);
                    }

                    // Takes the first Focus group from the cached filters.
                    FilterModel model = TrainingFilterViewModel.CachedDbFilters.FirstOrDefault(x => x.Type == FilterTypes.Focus);

                    // Only the first filter name for the subtype is used.
                    var filter = WorkoutSubTypeExtensions.GetFilter(item.SubType).FirstOrDefault();
                    // Every entry in the Focus group whose name matches adds its items, so ids
                    // from more than one match are all kept.
                    foreach (var innerModel in model.Filters)
                    {
                        if (innerModel.Name == filter)
                        {
                            ids.AddRange(innerModel.Items);
                        }
                    }

                    var idsString = ids.ToArray().ToCommaSeparatedString();

                    var workoutBrowseModel = new BrowseWorkoutViewModel.BrowseWorkoutParametr
                    {
                        WorkoutType = WorkoutType.Strength,
                        FilteredIds = idsString,
                        WorkoutSubType = item.SubType
                    };

                    // Replaces any earlier selection with just this focus filter before opening
                    // the browser.
                    TrainingFilterViewModel.CachedSelectedFilters = new List<SelectedFilterViewModel>();
                    TrainingFilterViewModel.CachedSelectedFilters.Add(new SelectedFilterViewModel(
                        new FilterItemViewModel(0, filter, filter, FilterTypes.Focus), null));

                    await NavigationService.Navigate<BrowseWorkoutViewModel, BrowseWorkoutViewModel.BrowseWorkoutParametr>(workoutBrowseModel);

                    }
                    finally
                    {
                        // The loader is cleared once navigation completes or any earlier step fails.
                        ShowBlockingLoader = false;
                    }
                });
            }
        }

        /// <summary>
        /// Clears the shared filter cache so the next visit fetches filters again.
        /// </summary>
        public override Task<bool> OnBackPressed()
        {
            TrainingFilterViewModel.ClearCache();
            return base.OnBackPressed();
        }
    }
}
