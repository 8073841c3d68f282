/*
 * Base for filter screens that keep two collections: Filters, a flat accordion list mixing headers
 * and their items, and SelectedFilters, the chips the user has picked. Expanding a header
 * collapses every other header, removes their items from the flat list and inserts the header's
 * own unselected items, ordered by Order. AddSelected moves an item from Filters into
 * SelectedFilters. RemoveSelected drops a chip and returns its item to the list at its
 * name-ordered place through AddItemToFilters. Subclasses supply OnSelectedFilterClicked, which
 * each default chip invokes when tapped, and Initialize must run before Filters is read, because
 * the constructor creates only SelectedFilters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Enums;
using CYRINO.Health.Core.Resources;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.ViewModels.Filters
{
    public abstract class CustomFilterViewModel : AlbevanViewModel<CustomFilterViewModel.WorkoutFilterParametr>
    {
        #region Properties

        #region FiltersData
        /// <summary>
        /// The lock guards only reading and replacing the Filters reference, not changes made to
        /// the collection's contents.
        /// </summary>
        private readonly object _filtersLock = new object();
        protected ObservableRangeCollection<FilterItemBase> _filters;
        public ObservableRangeCollection<FilterItemBase> Filters
        {
            get
            {
                lock (_filtersLock)
                {
                    return _filters;
                }
            }
            set
            {
                lock (_filtersLock)
                {
                    _filters = value;
                    // The change notification is raised while the lock is still held, so handlers
                    // run inside it.
                    RaiseFiltersChangedEvents();
                }
            }
        }
        private ObservableRangeCollection<SelectedFilterViewModel> _selectedFilters;
        public ObservableRangeCollection<SelectedFilterViewModel> SelectedFilters
        {
            get { return _selectedFilters; }
            set
            {
                _selectedFilters = value;
                RaiseSelectedFiltersChangedEvents();
            }
        }
        public int SelectedFiltersCount
        {
            get { return SelectedFilters.Count(); }
        }
        public virtual bool SelectedFilterVisible
        {
            get { return SelectedFilters.Count > 0; }
        }


        /// <summary>
        /// Adding to or removing from the collection does not notify the derived count and
        /// visibility properties, so every change to SelectedFilters is followed by this call, as
        /// AddSelected and RemoveSelected do.
        /// </summary>
        protected virtual void RaiseSelectedFiltersChangedEvents()
        {
            RaisePropertyChanged(() => SelectedFilters);
            RaisePropertyChanged(() => SelectedFilterVisible);
            RaisePropertyChanged(() => SelectedFiltersCount);
        }


        protected virtual void RaiseFiltersChangedEvents()
        {
            RaisePropertyChanged(() => Filters);
        }


        #endregion

        #region PropertyWrapper
        public string RightButtonText => "Apply";

        public XStyle SubMenuStyle => AppRes.StyleGuide.SubMenuLabelStyle;
        public XColor NavigationButtonColor => AppRes.ColorGuide.Green;
        public XColor BackgroundColor => AppRes.ColorGuide.Gray12;




        #endregion
        #endregion

        #region ctor & init
        protected CustomFilterViewModel()
        {
            // Created here so SelectedFiltersCount and SelectedFilterVisible work before
            // Initialize runs.
            SelectedFilters = new ObservableRangeCollection<SelectedFilterViewModel>();

            AnalyticsTitle = "Filter";
            DisplayTitle = "Filter";
            
        }

        public override Task Initialize()
        {
            // Filters starts empty here and is filled afterwards; the setter raises its change
            // notification.
            Filters = new ObservableRangeCollection<FilterItemBase>();

            // The loader is switched on here, and this method does not switch it off.
            ShowBlockingLoader = true;
            return Task.FromResult(true);
        }

        #endregion

        #region Parameter
        public class WorkoutFilterParametr : AlbevanViewModelParameter
        {
            public WorkoutRequestType WorkoutRequestType { get; set; }
        }

        #endregion

        #region Commands

        /// <summary>
        /// The getter builds a new command object on every read.
        /// </summary>
        [JsonIgnore]
        public ICommand FiltersItemSelectedCommand => new AlbevanCommand<FilterItemBase>(item =>
        {
            FiltersItemSelected(item);
        });

        #endregion

        #region LogicMethods

        /// <summary>
        /// Returns false only for a plain item that is not in Filters while some header is
        /// expanded; headers, switches already listed, and any item when nothing is expanded all
        /// return true.
        /// </summary>
        public virtual bool FiltersItemSelected(FilterItemBase item)
        {
            if (item is FilterItemViewModel)
            {
                var anyExpanded = Filters.Any(s => s is FilterHeaderViewModel && ((FilterHeaderViewModel) s).Expanded);


                // Equality comes from FilterItemBase.Equals, which compares GetUniqName values, so
                // a different instance describing the same filter counts as present.
                var exists = Filters.Any(f => f.Equals(item));


                if (anyExpanded && !exists)
                {
                    return false;
                }
            }

            return true;
        }

        public abstract void OnSelectedFilterClicked(SelectedFilterViewModel filter);


        /// <summary>
        /// Passing false for withRaiseEvents skips only the SelectedFilters notifications; the
        /// Filters notification below is still raised when the item is returned.
        /// </summary>
        protected virtual void RemoveSelected(SelectedFilterViewModel filter, bool withRaiseEvents = true)
        {   
            if(filter == null)
                return;
            
            SelectedFilters.Remove(filter);

            if (withRaiseEvents)
            {
                RaiseSelectedFiltersChangedEvents();
            }

            // The item goes back into the list only when a header of its type exists.
            // AddItemToFilters then inserts it only if siblings are listed or that header is
            // expanded.
            if (Filters.Any(f => f is FilterHeaderViewModel && f.FilterType == filter.FilterType))
            {
                AddItemToFilters(filter.Filter);
                RaiseFiltersChangedEvents();
            }
        }


        protected virtual void AddSelected(FilterItemViewModel filter, SelectedFilterViewModel customSelectedToAdd = null)
        {
            if(filter == null) return;
            
            if (Filters.Any(f => f is FilterHeaderViewModel && f.FilterType == filter.FilterType))
            {
                // Remove matches by unique name, so the listed item is removed even if filter is a
                // different instance.
                Filters.Remove(filter);
                RaiseFiltersChangedEvents();
            }


            if (customSelectedToAdd == null)
            {
                // The default chip wraps the item and calls OnSelectedFilterClicked with itself
                // when tapped.
                SelectedFilters.Add(CreateSelectedItem(filter, OnSelectedFilterClicked));
            }
            else
            {
                SelectedFilters.Add(customSelectedToAdd);
            }

            RaiseSelectedFiltersChangedEvents();
        }


        public virtual void ExpandCollapse(FilterHeaderViewModel header)
        {
            if (header.Expanded)
            {
                Collapse(header);
                return;
            }

            Expand(header);
        }


        /// <summary>
        /// Collapses all other headers and expands this one in a single pass through Collapse with
        /// expandingHeader set.
        /// </summary>
        protected virtual void Expand(FilterHeaderViewModel header, bool withRemoving = false)
        {
            var othersItems = Filters.Where(x => x is FilterHeaderViewModel && x != header).Cast<FilterHeaderViewModel>().ToList();
            Collapse(othersItems, header);
        }


        protected bool Collapse(FilterHeaderViewModel header)
        {
            return Collapse(new List<FilterHeaderViewModel> {header});
        }


        /// <summary>
        /// Removes every item belonging to the given headers from Filters and clears their Expanded
        /// flags. When expandingHeader is given, the removals and the new header's items are
        /// applied in one AddRangeRemoveRange call.
        /// </summary>
        protected bool Collapse(List<FilterHeaderViewModel> headers, FilterHeaderViewModel expandingHeader = null)
        {
            var result = false;

            Func<FilterItemBase, FilterHeaderViewModel, bool> predicate = (item, header) =>
            {
                var filter = item as FilterItemViewModel;

                return filter != null && filter.FilterType == header.FilterType;
            };

            var toRemove = new List<FilterItemBase>();

            foreach (var header in headers)
            {
                // Removals accumulate across headers, and each header contributes only
                // FilterItemViewModel entries of its own type.
                toRemove = toRemove.Concat(Filters.Where(r => predicate(r, header))).ToList();

                if (header.Expanded)
                {
                    header.Expanded = false;
                }
            }

            if (expandingHeader != null)
            {
                // Selected items are left out of the expanded list so an item never appears both
                // as a row and as a chip; Contains matches by unique name.
                var filtersExisted = SelectedFilters.Select(x => x.Filter).ToList();

                var newState = expandingHeader.Filters.Where(x => !filtersExisted.Contains(x)).OrderBy(r => r.Order).ToList();
                Filters.AddRangeRemoveRange(newState, toRemove, expandingHeader);
                expandingHeader.Expanded = true;
            }
            else
            {
                Filters.RemoveRange(toRemove);
            }


            return result;
        }


        /// <summary>
        /// Keeps items of one type in ordinal Name order. Example: with "Arms" and "Legs" listed,
        /// inserting "Core" gives Compare("Core","Arms") &gt; 0 and Compare("Core","Legs") &lt; 0,
        /// so it lands before "Legs". If no listed item is greater, it goes after the last one. If
        /// none are listed, it goes right after its header only when that header is expanded;
        /// otherwise it is not inserted.
        /// </summary>
        protected virtual void AddItemToFilters(FilterItemViewModel filter)
        {
            List<FilterItemViewModel> filters =
                Filters.Where(x => x is FilterItemViewModel && x.FilterType == filter.FilterType).Cast<FilterItemViewModel>().ToList();

            if (filters.Any())
            {
                var wasInsert = false;

                foreach (var f in filters)
                {
                    if (filter.Compare(f) < 0)
                    {
                        Filters.Insert(Filters.IndexOf(f), filter);
                        wasInsert = true;
                        break;
                    }
                }

                if (!wasInsert)
                {
                    Filters.Insert(Filters.IndexOf(filters.Last()) + 1, filter);
                }
            }
            else
            {
                var header = Filters.FirstOrDefault(x => x is FilterHeaderViewModel && x.FilterType == filter.FilterType) as FilterHeaderViewModel;

                if (header != null && header.Expanded)
                {
                    Filters.Insert(Filters.IndexOf(header) + 1, filter);
                }
            }
        }


        protected virtual SelectedFilterViewModel CreateSelectedItem(FilterItemViewModel item, Action<SelectedFilterViewModel> command)
        {
            return new SelectedFilterViewModel(item, command);
        }

        #endregion
    }
}
