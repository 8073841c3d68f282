/*
 * Builds the exercise filter screen and sends the chosen result back to the exercise list.
 * CreateSource loads filter groups from the workout data manager the first time and reuses
 * CachedDbFilters afterwards. It turns each group into a header model that holds one item model
 * per entry. ApplyFilter caches the selection and publishes the filtered IDs through the messenger
 * as one comma-separated string, or as null when FilteredIds is null, then closes the screen.
 * ExercisesViewModel subscribes to that FilterMessage.
 */
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Workouts.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Models.Filter;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Filters;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Filters;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises
{    
    public class ExerciseFilterViewModel : TrainingFilterViewModel
    {
        readonly IWorkoutDataManager _workoutDataManager;

        public ExerciseFilterViewModel(IMvxMessenger messenger, IWorkoutDataManager workoutDataManager)
            : base(messenger)
        {
            _workoutDataManager = workoutDataManager;
        }

        public override void ApplyFilter()
        {
            CacheSelectedFilters();
            // A null FilteredIds is sent as a null string, which ExercisesViewModel treats as
            // "show all exercises".
            string ids = null;
            if (FilteredIds != null)
            {
                ids = FilteredIds.ToCommaSeparatedString();
            }
            _messenger.Publish(new FilterMessage(this, ids));
            NavigationService.Close(this);
        }

        public override string Header
        {
            get
            {
                // With a ResultCount of 12 the header reads "Exercises (12)".
                return string.Format("Exercises ({0})", ResultCount);
            }
        }

        public override async Task<List<FilterItemBase>> CreateSource()
		{
            List<FilterModel> dbFilters = null;
            var exerciseFilters = new List<FilterItemBase>();

            // An empty cached list counts as no cache, so the data manager is asked again.
            if (CachedDbFilters != null && CachedDbFilters.Any())
            {
                dbFilters = CachedDbFilters;
              
            }
            else
            {
                dbFilters = await _workoutDataManager.GetExerciseFilters();
                CachedDbFilters = dbFilters;
            }

            foreach (FilterModel filter in dbFilters)
            {
                // Headers and items are all given the same FiltersItemSelectedCommand.
                var viewModel = CreateFilterHeaderModel(filter.Name, filter.Type, FiltersItemSelectedCommand);
                if (filter.Filters != null)
                {
                    // The counter restarts for each group, so the items in every group are
                    // numbered 0, 1, 2… in the order the data manager returned them.
                    var itemSortOrderIndex = 0;
                    foreach (var item in filter.Filters)
                    {
                        var itemViewModel = CreateFilterItemModel(item.Name,
                                                                  filter.Type,
                                                                  FiltersItemSelectedCommand);
                        itemViewModel.Name = item.Name;
                        itemViewModel.Count = item.Count;
                        itemViewModel.ItemIds = item.Items;
                        itemViewModel.Order = itemSortOrderIndex++;
                        viewModel.Filters.Add(itemViewModel);
                    }
                }
                exerciseFilters.Add(viewModel);
            }
            return exerciseFilters;
		}
    }
}
