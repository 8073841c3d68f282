/*
 * Drives the custom video filter screen. Initialize creates one header per filter type, loads all
 * videos and the current search options, and turns the stored parameters into selected chips. Each
 * click on an option or a chip edits the shared filter options at once, updates the chips and
 * rebuilds the other groups' rows and counts through UpdateView. Two temp lists record the
 * session's additions and removals, so Cancel can reverse them, while ApplyFilter only closes.
 * Initialize must run before any click or Cancel, because it creates those lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Localization.I18n;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Modules.Video.Services.Entity.DB;
using CYRINO.Health.Core.Modules.Video.ViewModels.Filters.Models;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Filters;
using CYRINO.Health.Core.ViewModels.Interfaces;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.Filters
{
    [BottomNavigation(TabBarType.Training)]
    public class VideoCustomFilterViewModel : FilterViewViewModel
    {
        /// <summary>
        /// Holds filters removed during this session, which Cancel adds back. It stays null until
        /// Initialize creates it.
        /// </summary>
        private ObservableRangeCollection<FilterItemViewModel> _deletedFiltersTemp;
        /// <summary>
        /// Holds filters added during this session, which Cancel deletes again.
        /// </summary>
        private ObservableRangeCollection<FilterItemViewModel> _addedFiltersTemp;
        private List<DBVideo> _videos = new List<DBVideo>();
        /// <summary>
        /// Replaced by the current search in Initialize. All selection edits are written to this
        /// object as they happen.
        /// </summary>
        private FilterOptions _filterOptions = new FilterOptions();
        /// <summary>
        /// Fully qualified because the nested AppRes class declared in this namespace would
        /// otherwise be resolved first.
        /// </summary>
        public XColor DividerColor { get; } = CYRINO.Health.Core.Resources.AppRes.ColorGuide.Gray10;
        /// <summary>
        /// For example, a ResultCount of 12 shows "Videos (12)".
        /// </summary>
        public override string Header => string.Format("Videos ({0})", ResultCount);

        readonly IVideoDataManager _videoDataManager;
        public VideoCustomFilterViewModel(IVideoDataManager videoDataManager)
        {
            _videoDataManager = videoDataManager;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            _deletedFiltersTemp = new ObservableRangeCollection<FilterItemViewModel>();
            _addedFiltersTemp = new ObservableRangeCollection<FilterItemViewModel>();

            var headers = new List<VideoFilterHeaderViewModel>();
            // One header is created for every enum value except None. This happens before the
            // load, so the headers exist even if loading fails.
            foreach (VideoFilterType item in System.Enum.GetValues(typeof(VideoFilterType)))
            {
                if (item != VideoFilterType.None)
                {
                    var header = CreateFilterHeaderItem(item, FiltersItemSelectedCommand);
                    Filters.Add(header);
                    headers.Add(header);
                }
            }

            try
            {
                ShowBlockingLoader = true;
                _filterOptions = FilterOptions.CurrentSearch;
                _videos = await _videoDataManager.GetAllVideosAsync();
                // The first pass uses allFilters, so every option, even one with zero matches, is
                // placed in its header. The lookups below can then still find selected options
                // that no longer match any video.
                UpdateView(VideoFilterType.None, true);

                var selectedFilters = new ObservableRangeCollection<SelectedFilterViewModel>();

                List<IVideoParameter> paramList = new List<IVideoParameter>();
                paramList.AddRange(_filterOptions.ClassTypes);
                paramList.AddRange(_filterOptions.Experiences);
                paramList.AddRange(_filterOptions.Durations);
                paramList.AddRange(_filterOptions.Instructors);

                foreach (var selectedParameter in paramList)
                {
                    // First throws when no header has the parameter's FilterType, and the catch
                    // below logs that. A parameter whose Id is missing from its header is skipped.
                    var filter = headers.First(x => x.FilterType == selectedParameter.FilterType)
                               .Filters.FirstOrDefault(x => selectedParameter.Id == x.Id);
                    if (filter != null)
                    {
                        selectedFilters.Add(CreateSelectedItem(filter, OnSelectedFilterClicked));
                    }
                }
                SelectedFilters = selectedFilters;
                // The second pass rebuilds with the normal threshold, so only options with at
                // least one match stay listed.
                UpdateView(VideoFilterType.None);
            }
            catch (System.Exception ex)
            {
                ShowBlockingLoader = false;
                // The exception is logged and not rethrown, so the screen stays open with whatever
                // had loaded.
                AnalyticsEx.TrackException(ex, false, "VideoCustomFilterViewModel.PopulateDataAsync");
            }
            finally
            {
                ShowBlockingLoader = false;
            }
        }

        public void UpdateResultCount()
        {
            var count = _filterOptions.GetVideosCount(_videos);
            ResultCount = count;
        }

        public void UpdateView(VideoFilterType exclusivefilterType, bool allFilters = false)
        {
            List<IVideoParameter> categories = null;
            var newFilters = new List<FilterItemViewModel>();
            // Every header except the one for exclusivefilterType is rebuilt, so the group the
            // user just changed keeps its rows. Passing None excludes nothing.
            var headerfilters = Filters.Where(r => r is VideoFilterHeaderViewModel && !((r as VideoFilterHeaderViewModel).VideoFilterType == exclusivefilterType)).Cast<VideoFilterHeaderViewModel>().ToList();

            int count = 0;
            // count is an exclusive lower bound on matches. With 0, options with no matching video
            // are hidden; with -1, every option is kept.
            if(allFilters){
                count = -1;
            }

            foreach (var item in headerfilters)
            {

                switch (item.VideoFilterType)
                {
                    case VideoFilterType.HealthFitness:
                        // Each case asks the filter options for its group's options, counted
                        // against the loaded videos, and keeps those above the threshold.
                        categories = _filterOptions.GetFilteredClassTypes(_videos).Cast<IVideoParameter>().Where(x => x.Count > count).ToList();
                        break;

                    case VideoFilterType.ExperienceLevel:
                        categories = _filterOptions.GetFilteredExperiences(_videos).Cast<IVideoParameter>().Where(x => x.Count > count).ToList();
                        break;

                    case VideoFilterType.Duration:
                        categories = _filterOptions.GetFilteredDurations(_videos).Cast<IVideoParameter>().Where(x => x.Count > count).ToList();
                        break;

                    case VideoFilterType.Instructor:
                        categories = _filterOptions.GetFilteredInstructors(_videos).Cast<IVideoParameter>().Where(x => x.Count > count).ToList();
                        break;
                }

                var filters = new ObservableRangeCollection<FilterItemViewModel>
                    (categories.Select(x => CreateFilterItem(x, FiltersItemSelectedCommand)));

                item.Filters = filters;

                // Only an expanded header has its rows shown in the flat Filters list, so only
                // those rows are swapped.
                if (item.Expanded)
                {
                    // Options already shown as selected chips are not added again as rows.
                    var toAdd = filters.Where(x => !SelectedFilters.Any(sf => sf.Filter.FilterType == x.FilterType && sf.Filter.Id == x.Id));
                    // newFilters gathers the item rows currently in Filters. It is not cleared
                    // between headers, so it keeps growing across the loop.
                    newFilters.AddRange(Filters.Where(r => r is VideoFilterItemViewModel).Cast<VideoFilterItemViewModel>());
                    Filters.AddRangeRemoveRange(toAdd, newFilters, item);
                }
            }

            // The total is recomputed after every rebuild, which keeps Header in step with the
            // selection.
            UpdateResultCount();
        }

        public override void ApplyFilter()
        {
            // Selections were already written to the filter options when made, so applying only
            // closes the screen.
            NavigationService.Close(this);
        }

        public override void Cancel()
        {
            // Removed filters are restored first and added filters deleted second, reversing this
            // session's edits before closing.
            AddTempItems();
            DeleteTempItems();
            NavigationService.Close(this);
        }

        private void DeleteTempItems()
        {
            foreach (var filter in _addedFiltersTemp)
            {
                _filterOptions.DeleteParameter(filter, (VideoFilterType)filter.FilterType);
            }
        }

        private void AddTempItems()
        {
            foreach (var filter in _deletedFiltersTemp)
            {
                _filterOptions.AddParameter(filter, (VideoFilterType)filter.FilterType);
            }
        }

        public override void OnSelectedFilterClicked(SelectedFilterViewModel selectedFilter)
        {
            VideoFilterType filterType = (VideoFilterType)selectedFilter.FilterType;

            _filterOptions.DeleteParameter(selectedFilter.Filter, filterType);
            RemoveSelected(selectedFilter, true);
            // Recorded so that Cancel can restore this filter.
            _deletedFiltersTemp.Add(selectedFilter.Filter);
            var item = selectedFilter.Filter as VideoFilterItemViewModel;

            // The freed option's count is recomputed for the remaining selection, so its row shows
            // a current number.
            switch (filterType)
            {
                case VideoFilterType.Duration:
                    item.Count = _filterOptions.GetFilteredDurationsCount(_videos,item);
                    break;
                case VideoFilterType.ExperienceLevel:
                    item.Count = _filterOptions.GetFilteredExperiencesCount(_videos, item);
                    break;
                case VideoFilterType.HealthFitness:
                    item.Count = _filterOptions.GetFilteredClassTypesCount(_videos, item);
                    break;
                case VideoFilterType.Instructor:
                    item.Count = _filterOptions.GetFilteredInstructorsCount(_videos, item);
                    break;
            }
            // Passing the group's type leaves that group's rows unchanged while the other groups
            // are rebuilt.
            UpdateView(filterType);
        }

        public override bool FiltersItemSelected(FilterItemBase item)
        {
            // When the base class returns false, the method stops without touching any filter
            // state.
            if (!base.FiltersItemSelected(item))
            {
                return false;
            }

            switch (item)
            {
                case VideoFilterItemViewModel filter:
                    VideoFilterType filterType = (VideoFilterType)filter.FilterType;
                    _filterOptions.AddParameter(filter, filterType);
                    // Recorded so that Cancel can delete this filter again.
                    _addedFiltersTemp.Add(filter);
                    AddSelected(filter);
                    // The group that was clicked is excluded from the rebuild, and the other
                    // groups recount against the new selection.
                    UpdateView(filter.VideoFilterType);
                    break;
                case FilterHeaderViewModel headerFilter:
                    // A header click only toggles whether its rows are shown.
                    ExpandCollapse(headerFilter);
                    break;
            }
            return true;
        }

        protected virtual VideoFilterItemViewModel CreateFilterItem(IVideoParameter parameter, ICommand command)
        {
            // Copies the id, name, type and match count from the parameter. The method is virtual,
            // so subclasses can supply another row type.
            var item = new VideoFilterItemViewModel(parameter.Id, parameter.Name, parameter.Type)
            {
                SelectCommand = command,
                Count = parameter.Count
            };
            return item;
        }
        protected virtual VideoFilterHeaderViewModel CreateFilterHeaderItem(VideoFilterType filterType, ICommand command)
        {
            var item = new VideoFilterHeaderViewModel(filterType)
            {
                SelectCommand = command
            };
            return item;
        }
    }

    public static class AppRes
    {
        /// <summary>
        /// Holds the fixed duration buckets, ids 1 to 6, with bounds written as minutes times 60.
        /// </summary>
        public class VideoCustomFilterViewModel
        {

            public static List<DurationFilterParameter> DurationFilterParameters
            {
                get;
                set;
            } = DurationFilterParameters = new List<DurationFilterParameter>()
            {
                new DurationFilterParameter(0, 15 * 60, "10 minutes"){Id=1},
                new DurationFilterParameter(15 * 60, 20 * 60) {Id = 2},
                new DurationFilterParameter(20 * 60, 30 * 60) {Id = 3},
                new DurationFilterParameter(30 * 60, 45 * 60) {Id = 4},
                new DurationFilterParameter(45 * 60, 60 * 60) {Id = 5},
                new DurationFilterParameter(60 * 60, 60 * 60,I18nStrings.DurationMore60Minutes) {Id=6}
             };
        }
    }
}
