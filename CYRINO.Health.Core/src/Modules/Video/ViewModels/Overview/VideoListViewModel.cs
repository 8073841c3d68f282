/*
 * Lists videos that match the current search, under a header that either names a predefined set of
 * class types or shows a matching-results count. Navigation parameters can carry predefined class
 * types, and Initialize copies them into FilterOptions.CurrentSearch. Every load, whether on
 * screen appearance or through UpdateListCommand, passes that search to the data manager. The
 * loaded videos are trimmed, ordered and wrapped in item view models, then swapped into the
 * existing Source collection, after which the header text is re-notified.
 */
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Modules.Video.Services.Entity.DB;
using CYRINO.Health.Core.Modules.Video.ViewModels.Filters;
using CYRINO.Health.Core.Modules.Video.ViewModels.Filters.Models;
using CYRINO.Health.Core.Modules.Video.ViewModels.Interfaces;
using CYRINO.Health.Core.Resources;
using AppRes = CYRINO.Health.Core.Resources.AppRes;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Filters;
using CYRINO.Health.Core.ViewModels.Interfaces;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.Overview
{
    [BottomNavigation(TabBarType.Training)]
    public class VideoListViewModel : AlbevanViewModel<VideoListViewModel.VideoListViewModelParameters>
        , IVideoListViewModel, IVideoListExternalModule, IListVideosViewModel
    {
        private readonly IVideoDataManager _videoDataManager;

        private ICommand _filterCommand;
        private ICommand _updateListCommand;

        private bool _isRefreshing;
        private MvxObservableCollection<VideoItemViewModel> _source = new MvxObservableCollection<VideoItemViewModel>();

        public VideoListViewModel(IVideoDataManager videoDataManager)
        {
            _videoDataManager = videoDataManager;
            LoadingMessage = "Your video is loading. Hold please!";
            DisplayTitle = AppRes.Strings.BrowseVideos;
            AnalyticsTitle = AppRes.Strings.BrowseVideos;
        }

        /// <summary>
        /// This runs only when the parameter has at least one class type. The current search is
        /// created if missing or cleared otherwise, so earlier class types do not mix with the
        /// predefined ones. Without such parameters the existing search is left as it is.
        /// </summary>
        public override Task Initialize()
        {
            if (Parameter?.PredefinedClassTypes != null && Parameter.PredefinedClassTypes.Any())
            {
                if (FilterOptions.CurrentSearch == null)
                {
                    FilterOptions.CurrentSearch = new FilterOptions();
                }
                else
                {
                    FilterOptions.CurrentSearch.Clear();
                }

                FilterOptions.CurrentSearch.ClassTypes.AddRange(Parameter.PredefinedClassTypes);
            }
            return base.Initialize();
        }

        /// <summary>
        /// Reloads on each appearance, so the list reflects the current search every time the
        /// screen is shown.
        /// </summary>
        public override async void ScreenAppearing()
        {
            base.ScreenAppearing();

            await UpdateSource();
        }

        public async Task UpdateSource()
        {
            await GetVideo();
        }

        public MvxObservableCollection<VideoItemViewModel> Source
        {
            get { return _source; }
            set { SetProperty(ref _source, value, nameof(Source)); }
        }

        public string AllVideosText => GetTitle();

        /// <summary>
        /// When the predefined filter is in effect, the header joins the class type names with "
        /// &amp; " and appends the count. For example, names Yoga and Core with 12 videos give
        /// "Yoga &amp; Core (12)". Otherwise the count is placed into the MatchingResultsFormat
        /// resource string.
        /// </summary>
        private string GetTitle()
        {
            if (IsPredefinedFilterApplied())
            {
                var target = FilterOptions.CurrentSearch.ClassTypes.ToList();

                var join = string.Join(" & ", target.Select(p => p.Name));
                return $"{join} ({Source?.Count ?? 0})";
            }
            else
            {
                return string.Format(AppRes.Strings.MatchingResultsFormat, Source.Count);
            }
        }

        /// <summary>
        /// Returns true only when every predefined name appears among the current search's class
        /// type names and both lists have the same length. For example, predefined A,B against
        /// current A,B,C fails on the count. Matching is by Name, so order does not matter.
        /// </summary>
        private bool IsPredefinedFilterApplied()
        {
            var predefined = Parameter?.PredefinedClassTypes;

            if (predefined == null || FilterOptions.CurrentSearch == null)
            {
                return false;
            }

            var currentFilterTypes = FilterOptions.CurrentSearch.ClassTypes;

            var areAllApplied = predefined.All(x => currentFilterTypes.Select(n => n.Name).Contains(x.Name));

            var countsAreEqual = predefined.Count == currentFilterTypes.Count;

            return areAllApplied && countsAreEqual;
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { SetProperty(ref _isRefreshing, value, nameof(IsRefreshing)); }
        }

        public ICommand FilterCommand
        {
            get
            {
                return _filterCommand ?? (_filterCommand = new AlbevanCommand(() =>
                {
                    NavigationService.Navigate<VideoCustomFilterViewModel, CustomFilterViewModel.WorkoutFilterParametr>(new CustomFilterViewModel.WorkoutFilterParametr());
                }));
            }
        }

        public ICommand UpdateListCommand
        {
            // An async command that runs the same reload as screen appearance.
            get { return _updateListCommand ?? (_updateListCommand = new AlbevanAsyncCommand(async () => await UpdateSource())); }
        }

        /// <summary>
        /// The rest of this method, including the Source update and property notifications,
        /// resumes on the calling context.
        /// </summary>
        private async Task GetVideo()
        {
            // IsRefreshing brackets the load and is reset only after the list contents have been
            // replaced.
            IsRefreshing = true;

            List<VideoItemViewModel> videoList = new List<VideoItemViewModel>();

            List<DBVideo> allVideoResult = await _videoDataManager.GetFilteredVideosAsync(FilterOptions.CurrentSearch);

            allVideoResult = TrimAndOrderVideo(allVideoResult);

            if (allVideoResult.Any())
            {
                // An empty result leaves videoList empty, so ReplaceWith then clears the list.
                videoList = allVideoResult.Select(video => new VideoItemViewModel(video, _videoDataManager)).ToList();
            }

            // ReplaceWith changes the contents of the existing collection instead of assigning a
            // new one, so the Source setter and its notification are not involved.
            Source.ReplaceWith(videoList);

            IsRefreshing = false;
            // AllVideosText is computed from Source.Count and the current filter, so it needs this
            // explicit notification after the list changes.
            RaisePropertyChanged(() => AllVideosText);
        }

        private List<DBVideo> TrimAndOrderVideo(List<DBVideo> videoList)
        {
            // TrimStart is applied in place to the DBVideo objects themselves. The ordering puts
            // IsNew true first, then sorts by title within each group.
            return videoList.Select(x => { x.Title = x.Title.TrimStart(); return x; }).OrderByDescending(x => x.IsNew).ThenBy(x => x.Title).ToList();
        }

        public XStyle HeaderStyle => AppRes.StyleGuide.SubMenuLabelStyle;

        public XColor DividerColor => AppRes.ColorGuide.Gray10;

        public XColor BackgroundColor => AppRes.ColorGuide.Gray12;

        public string FilterButtonTitle => AppRes.Strings.Filter;

        /// <summary>
        /// Navigation parameter for this screen. A null or empty PredefinedClassTypes leaves the
        /// current search untouched in Initialize.
        /// </summary>
        public class VideoListViewModelParameters : AlbevanViewModelParameter
        {
            public List<HealthFitnessFilterParameter> PredefinedClassTypes { get; set; }
        }
    }
}
