/*
 * Builds the workout filter screen from the data manager's filter groups and reports the chosen
 * filters back to the list. CreateSource turns each filter group into a header with ordered items,
 * except the no-equipment group, which for strength workouts becomes a single switch item. The
 * switch keeps a matching chip in SelectedFilters: turning it on adds one, turning it off removes
 * it, and tapping the chip turns the switch off. ApplyFilter caches the selection, publishes the
 * filtered ids as a FilterMessage for BrowseWorkoutViewModel and closes the screen.
 */
using CYRINO.Health.Core.Modules.Workouts.Enums;
using CYRINO.Health.Core.Modules.Workouts.Interfaces;
using CYRINO.Health.Core.Modules.Workouts.Models.Filter;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Filters;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Filters;
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Workouts.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using MvvmCross.Core.ViewModels;
using System;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Filter
{
    public abstract class WorkoutFilterViewModelBase : TrainingFilterViewModel
    {
        public class WorkoutFilterParametr : AlbevanViewModelParameter
        {
            public WorkoutRequestType WorkoutRequestType { get; set; }
        }

        WorkoutRequestType _requestType;
        readonly IWorkoutDataManager _dataManager;
        /// <summary>
        /// Set by CreateSource for strength requests only and stays null for cardio.
        /// </summary>
        WorkoutNoEquipmentFilterItem _noEquipmentItemFilterModel;

        /// <summary>
        /// Header text with the current result count, e.g. "Workouts (12)".
        /// </summary>
        public override string Header => $"Workouts ({ResultCount})";

        public override void ApplyFilter()
        {
            CacheSelectedFilters();

            // A null FilteredIds sends a null string, which BrowseWorkoutViewModel.ApplyFilter
            // treats as no filter and shows every workout.
            string workoutIds = FilteredIds?.ToCommaSeparatedString();
            _messenger.Publish(new FilterMessage(this, workoutIds));

            NavigationService.Close(this);
        }

        public override Task Initialize()
        {
            // Read before base.Initialize so _requestType is already set for any CreateSource call
            // the base makes.
            _requestType = Parameter.WorkoutRequestType;
            return base.Initialize();
        }

        protected WorkoutFilterViewModelBase(IMvxMessenger messenger, IWorkoutDataManager dataManager) : base(messenger)
        {
            AnalyticsTitle = AppRes.Strings.Filter;
            DisplayTitle = AppRes.Strings.Filter;
            _dataManager = dataManager;
        }

        AlbevanCommand<bool> _changeNoEquipmentCommand;

        public async override Task<List<FilterItemBase>> CreateSource()
        {
            List<FilterModel> filters = null;
            var result = new List<FilterItemBase>();
            // The cache is reused only when it holds more than one filter in total. A null cache,
            // an empty one or a single filter overall, e.g. one group with one entry, triggers a
            // fresh load that replaces the cache.
            if (CachedDbFilters == null || !CachedDbFilters.Any() || CachedDbFilters.Sum(x => x.Filters.Count) <= 1)
            {
                filters = await _dataManager.GetWorkoutFilters(_requestType);
                CachedDbFilters = filters;
            }
            else
            {
                filters = CachedDbFilters;
            }
            // The no-equipment group is left out here and handled as a switch below.
            foreach (var filter in filters.Where(f => f.Type != FilterTypes.NoEquipment))
            {
                TrainingFilterHeaderViewModel filterHeaderModel = CreateFilterHeaderModel(filter.Name, filter.Type, FiltersItemSelectedCommand);

                if (filter.Filters != null)
                {
                    int order = 0;
                    foreach (var f in filter.Filters)
                    {
                        TrainingFilterItemViewModel filterItemModel = CreateFilterItemModel(f.Name, filter.Type, FiltersItemSelectedCommand);
                        filterItemModel.Name = f.Name;
                        filterItemModel.Count = f.Count;
                        filterItemModel.ItemIds = f.Items;
                        // Order follows the position within the group, starting at 0.
                        filterItemModel.Order = order++;
                        filterHeaderModel.Filters.Add(filterItemModel);
                    }
                }

                result.Add(filterHeaderModel);
            }

            // Only strength lists get the no-equipment switch; its ids come from the group's first
            // entry.
            if (_requestType == WorkoutRequestType.Strength)
            {
                var noneqFilter = filters.FirstOrDefault(f => f.Type == FilterTypes.NoEquipment);
                _noEquipmentItemFilterModel = CreateNoEquipmentFilterItemModel(noneqFilter.Name, ChangeNoEquipmentFilter);
                _noEquipmentItemFilterModel.ItemIds = noneqFilter.Filters?.FirstOrDefault()?.Items;
                result.Add(_noEquipmentItemFilterModel);
            }
            return result;
        }

        /// <summary>
        /// After the base restores the cached selection, turns the switch on again when a
        /// no-equipment chip is among the restored filters.
        /// </summary>
        protected override void ApplySelectedFilters(List<SelectedFilterViewModel> selectedFilters)
        {
            base.ApplySelectedFilters(selectedFilters);

            if (_requestType == WorkoutRequestType.Strength)
            {
                if (selectedFilters.Any(cf => cf.Filter.FilterType == FilterTypes.NoEquipment))
                    _noEquipmentItemFilterModel.Selected = true;
            }
        }


        /// <summary>
        /// Tapping the no-equipment chip clears the switch and skips the base handling; other chips
        /// go to the base.
        /// </summary>
        public override void OnSelectedFilterClicked(SelectedFilterViewModel filter)
        {
            if (filter.FilterType == FilterTypes.NoEquipment)// changing noneqipment filter
            {
                _noEquipmentItemFilterModel.Selected = false;
                return;
            }

            base.OnSelectedFilterClicked(filter);
        }

        public ICommand ChangeNoEquipmentCommand
        {
            get
            {
                // Built once; switch toggles from the view go through the same handler as the
                // switch item's change action.
                _changeNoEquipmentCommand = _changeNoEquipmentCommand
                    ?? new AlbevanCommand<bool>(ChangeNoEquipmentFilter);
                return _changeNoEquipmentCommand;
            }
        }

        /// <summary>
        /// Selecting builds a chip from the switch with the switch's ids and adds it; deselecting
        /// removes the first no-equipment chip. Update runs only when something was added or
        /// removed, so a missing switch or chip changes nothing.
        /// </summary>
        private void ChangeNoEquipmentFilter(bool isSelected)
        {
            if (isSelected)
            {
                if (_noEquipmentItemFilterModel != null)
                {
                    var filter = CreateSelectedFilterItemModel(_noEquipmentItemFilterModel, OnSelectedFilterClicked);
                    filter.ItemIds = _noEquipmentItemFilterModel.ItemIds;

                    AddSelected(_noEquipmentItemFilterModel, filter);
                    Update();
                }
            }
            else
            {
                var filter = SelectedFilters.FirstOrDefault(sf => sf.Filter?.FilterType == FilterTypes.NoEquipment);
                if (filter != null)
                {
                    RemoveSelected(filter, true);
                    Update();
                }
            }
        }
    }

    /// <summary>
    /// Switch row for the no-equipment filter; the fixed FilterType lets the checks above recognise
    /// it and its chip, and ItemIds holds the workouts it keeps.
    /// </summary>
    public class WorkoutNoEquipmentFilterItem : FilterSwitchItem, IItemIds
    {
        public WorkoutNoEquipmentFilterItem(string name, Action<bool> changeAction) : base(changeAction)
        {
            Name = name;
            FilterType = FilterTypes.NoEquipment;
        }

        /// <summary>
        /// Fixed chip text, not taken from the group name.
        /// </summary>
        public override string SelectedName => "No equipment necessary";

        public List<string> ItemIds { get; set; }
    }
}
