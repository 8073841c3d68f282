/*
 * Base view model for the training filter screen. Subclasses build the filter rows through
 * CreateSource, and the static caches keep the chosen filters across instances so Initialize can
 * select them again. Each selection or removal runs Update. Update first rebuilds FilteredIds: ids
 * are merged within one filter type and intersected across types. It then refreshes each item's
 * count and the overall ResultCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Interfaces;
using CYRINO.Health.Core.Modules.Workouts.Models.Filter;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Filter;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels.Filters;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Filters
{
    [BottomNavigation(TabBarType.Training)]
    public abstract class TrainingFilterViewModel : FilterViewViewModel
    {
        #region Static Properties

        /// <summary>
        /// Shared by every instance. When nothing is selected, UpdateResultCount reads the first
        /// entry, so the list must hold at least one filter by then.
        /// </summary>
        public static List<FilterModel> CachedDbFilters { get; set; } = new List<FilterModel>();
        /// <summary>
        /// Filled by CacheSelectedFilters and restored in Initialize. ClearCache sets it to null,
        /// which the constructor turns back into an empty list.
        /// </summary>
        public static List<SelectedFilterViewModel> CachedSelectedFilters { get; set; } = new List<SelectedFilterViewModel>();

        #endregion

        /// <summary>
        /// Set during the 400 ms iOS window so that repeated expand or collapse requests are
        /// dropped until the delay ends.
        /// </summary>
        private bool _working;
        protected IMvxMessenger _messenger;
        /// <summary>
        /// Stays null while no filter is selected. UpdateResultCount reads it only when
        /// SelectedFilters is not empty.
        /// </summary>
        protected List<string> FilteredIds;


        public abstract Task<List<FilterItemBase>> CreateSource();

        protected TrainingFilterViewModel(IMvxMessenger messenger)
        {
            if (CachedSelectedFilters == null)
                CachedSelectedFilters = new List<SelectedFilterViewModel>();

            _messenger = messenger;
            Filters = new ObservableRangeCollection<FilterItemBase>();
            ShowBlockingLoader = true;
        }

        public override void Cancel()
        {
            NavigationService.Close(this);
        }

        /// <summary>
        /// Because this is async void, callers do not wait for it. On iOS, a second call that
        /// arrives within 400 ms of the first does nothing.
        /// </summary>
        public override async void ExpandCollapse(FilterHeaderViewModel header)
        {
            if (AppRes.Platform == PlatformType.iOS)
            {
                if (!_working)
                {
                    _working = true;
                    base.ExpandCollapse(header);
                    //iOS workaround
                    await Task.Delay(400);
                    _working = false;
                }
            }
            else
            {
                base.ExpandCollapse(header);
            }
        }

        public static void ClearCache()
        {
            CachedSelectedFilters = null;
            CachedDbFilters = null;
        }

        public override async Task Initialize()
        {
            ShowBlockingLoader = true;
            
            // The rows are replaced first, so the cached selections below are matched against the
            // new items. Update then recomputes the ids and counts for the restored state.
            Filters = new ObservableRangeCollection<FilterItemBase>(await CreateSource());
            ApplySelectedFilters(CachedSelectedFilters);
            Update();
            ShowBlockingLoader = false;
        }

        protected virtual void ApplySelectedFilters(List<SelectedFilterViewModel> selectedFilters)
        {
            if (selectedFilters != null && selectedFilters.Count > 0)
            {
                // Matches items by Equals against the static CachedSelectedFilters rather than the
                // parameter. Each match goes through FiltersItemSelected, so Update runs once per
                // restored item.
                var filters = Filters.Where(f => f is TrainingFilterHeaderViewModel)
                            .Cast<TrainingFilterHeaderViewModel>()
                            .SelectMany(f => f.Filters)
                            .Where(f => CachedSelectedFilters.Any(s => s.Filter.Equals(f)));

                foreach (var selectedFilter in filters)
                    FiltersItemSelected(selectedFilter);
            }
        }
       

        public void UpdateResultCount()
        {
            if (SelectedFilters.Count > 0)
            {
                ResultCount = FilteredIds.Count;
            }
            else
            {
                // Counts distinct ids over all items of the first cached filter. For example,
                // items holding {a,b} and {b,c} give 3.
                ResultCount = CachedDbFilters.First().Filters.SelectMany(f => f.Items).Distinct().Count();
            }
        }

        protected void UpdateFilteredIds()
        {
            // Example: if type 1 has {a,b} and {b,c} selected, and type 2 has {b,c,d}, type 1
            // merges to {a,b,c}. Intersecting with type 2 then gives {b,c}.
            var groups = SelectedFilters.GroupBy(f => f.Filter.FilterType);
            List<string> filteredIds = null;
            
            foreach (var group in groups)
            {
                // Each selected filter needs to implement IItemIds with a non-null ItemIds,
                // because SelectMany cannot expand a null sequence.
                var allIds = group.SelectMany(g => (g as IItemIds)?.ItemIds).Distinct().ToList();
                if (filteredIds != null)
                {
                    filteredIds = filteredIds.Intersect(allIds).ToList();
                }
                else
                {
                    filteredIds = allIds;
                }
            }
            FilteredIds = filteredIds;
            UpdateSubfilterCounts();
        }

        private void UpdateSubfilterCounts()
        {
            var filtersItems = GetAllFilterHeaders()
                                   .SelectMany(f => f.Filters)
                                   .Where(f => f is TrainingFilterItemViewModel)
                                   .Cast<TrainingFilterItemViewModel>();

            // These are the raw id lists of the selected filters, grouped by FilterType. Each key
            // is added only once because the group keys are unique.
            var filters = SelectedFilters.GroupBy(f => f.Filter.FilterType);
            var selectedIds = new Dictionary<int, List<string>>();
            foreach (var filter in filters)
            {
                var ids = filter.SelectMany(g => (g as TrainingSelectedFilterViewModel)?.ItemIds).ToList();
                selectedIds.Add(filter.Key, ids);
            }

            foreach (var item in filtersItems)
            {
                //no selected filters so set count to item ids
                if (SelectedFilters.Count == 0)
                {
                    item.Count = item.ItemIds.Count;
                }
                else
                {
                    // An item's count intersects its own ids with each other type's selected ids
                    // and skips its own type. Example: ids {a,b,c} with type 2 selected as {b,c,d}
                    // give a count of 2.
                    List<string> tempIds = item.ItemIds;
                    foreach (var x in selectedIds)
                    {
                        if (x.Key != item.FilterType)
                            tempIds = x.Value.Intersect(tempIds).ToList();
                    }
                    item.Count = tempIds.Count;
                }
            }
        }

        private IEnumerable<TrainingFilterHeaderViewModel> GetAllFilterHeaders()
        {
            IEnumerable<TrainingFilterHeaderViewModel> all =
                    Filters.Where(f => f is TrainingFilterHeaderViewModel).Cast<TrainingFilterHeaderViewModel>();
            return all;
        }

		public override void OnSelectedFilterClicked(SelectedFilterViewModel filter)
		{
			// After the chip is removed, Update recomputes so the counts no longer include its
			// ids.
			RemoveSelected(filter, true);

            Update();
		}

		public override bool FiltersItemSelected(FilterItemBase item)
		{
            // If the base class rejects the item, this returns false without selecting or
            // expanding anything.
            if (!base.FiltersItemSelected(item))
                return false;
                
            if (item is TrainingFilterItemViewModel)
            {
                TrainingFilterItemViewModel i = item as TrainingFilterItemViewModel;
                // A disabled item adds no chip, but the call still returns true.
                if (i.Enabled)
                {
                    TrainingSelectedFilterViewModel f =
                        CreateSelectedFilterItemModel(i, OnSelectedFilterClicked);
                    // The chip gets the item's id list so that UpdateFilteredIds and
                    // UpdateSubfilterCounts can read it through IItemIds.
                    f.ItemIds = i.ItemIds; 
                    AddSelected(i, f);
                    Update();
                }
            }
            else if (item is FilterHeaderViewModel)
            {
                FilterHeaderViewModel header = item as FilterHeaderViewModel;
                ExpandCollapse(header);
            }

            return true;
		}

		protected void Update()
		{
		    // FilteredIds must be set before UpdateResultCount reads it, so this order is
		    // required.
		    UpdateFilteredIds();
            UpdateResultCount();
		}

        protected void CacheSelectedFilters()
        {
            // ToList makes a new list, so later changes to SelectedFilters do not reach the cache.
            CachedSelectedFilters = SelectedFilters.ToList();
        }

        protected virtual TrainingFilterHeaderViewModel CreateFilterHeaderModel(string name, int type, System.Windows.Input.ICommand command)
        {
            return new TrainingFilterHeaderViewModel(name, type) { SelectCommand = command};
        }

        protected virtual TrainingFilterItemViewModel CreateFilterItemModel(string name, int type, System.Windows.Input.ICommand command)
        {
            return new TrainingFilterItemViewModel(name, type) { SelectCommand = command };
        }

        protected virtual WorkoutNoEquipmentFilterItem CreateNoEquipmentFilterItemModel(string name, Action<bool> changeAction)
        {
            return new WorkoutNoEquipmentFilterItem(name, changeAction);
        }


        protected virtual TrainingSelectedFilterViewModel CreateSelectedFilterItemModel(FilterItemViewModel noEquipmentFilterItem, Action<SelectedFilterViewModel> selectAction)
        {
            return new TrainingSelectedFilterViewModel(noEquipmentFilterItem, selectAction);
        }
    }

    /// <summary>
    /// A selected-filter chip that carries the ids of its source item, which the intersection logic
    /// reads.
    /// </summary>
    public class TrainingSelectedFilterViewModel : SelectedFilterViewModel, IItemIds
    {
        public TrainingSelectedFilterViewModel(FilterItemViewModel filter, Action<SelectedFilterViewModel> selectAction) : base(filter, selectAction)
        {
        }

        public List<string> ItemIds { get; set; }
    }
}
