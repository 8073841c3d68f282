/*
 * Shows the list of watched videos, with an empty-state message and a button that leads to the
 * video category list. Each time the view appears, UpdateVideoHistory loads history records
 * through the data manager, drops those without a video and wraps the rest in item view models.
 * The blocking loader flag brackets that load. Its setter also re-notifies the empty-state flag,
 * which is how the view learns whether to show the "not completed" message.
 */
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Modules.Workouts.ViewModels;
using CYRINO.Health.Core.Resources;
using static CYRINO.Health.Core.Resources.AppRes;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.History
{
    [BottomNavigation(TabBarType.Training)]
    public class VideoHistoryViewModel : AlbevanViewModel
    {
        private readonly IVideoDataManager _videoDataManager;
        private ObservableCollection<VideoHistoryItemViewModel> _source = new ObservableCollection<VideoHistoryItemViewModel>();
        private AlbevanCommand _findVideoCommand;

        public string NotCompleted { get; } = "You haven’t completed a video.";

        public string FindVideo { get; } = "Find a video";

        public XStyle LabelStyle { get; } = new XStyle
        {
            Text = ColorGuide.Gray4,
            Text_Pressed = ColorGuide.Gray4,
            Text_Disabled = ColorGuide.Gray4,
            Background = ColorGuide.Transparent,
            Background_Pressed = ColorGuide.Transparent,
            Background_Disabled = ColorGuide.Transparent,
            Size = 14,
            Font= FontType.System_Bold,
        };

        public XStyle ButtonStyle { get; } = AppRes.StyleGuide.SecondaryButtonStyle;

        public XColor BackgroundColor { get; } = AppRes.ColorGuide.GrayTabs;

        public VideoHistoryViewModel(IVideoDataManager videoDataManager)
        {
            _videoDataManager = videoDataManager;
            AnalyticsTitle = "Workout Videos: Watch History";
            DisplayTitle = "Video History";
        }

        /// <summary>
        /// Overridden so that every change of the loader flag also notifies HistoryEmptyVisibility,
        /// which depends on it. The Source setter does not raise that notification itself.
        /// </summary>
        public override bool ShowBlockingLoader
        {
            get
            {
                return base.ShowBlockingLoader;
            }
            set
            {
                base.ShowBlockingLoader = value;
                RaisePropertyChanged(() => ShowBlockingLoader);
                RaisePropertyChanged(() => HistoryEmptyVisibility);
            }
        }

        /// <summary>
        /// This parses as Source == null || (list empty &amp;&amp; loader off), so an empty list
        /// does not show the empty state while loading. The setter never stores null, so in
        /// practice only the second part decides.
        /// </summary>
        public bool HistoryEmptyVisibility => Source == null || !Source.Any() && !ShowBlockingLoader;

        public ObservableCollection<VideoHistoryItemViewModel> Source
        {
            get { return _source; }
            set
            {
                // Null becomes an empty collection, so Source stays non-null for the bindings and
                // for HistoryEmptyVisibility.
                _source = value ?? new ObservableCollection<VideoHistoryItemViewModel>();
                RaisePropertyChanged(() => Source);
            }
        }

        public ICommand FindVideoCommand
        {
            get
            {
                return _findVideoCommand ?? (_findVideoCommand = new AlbevanCommand(() =>
                {
                    NavigationService.Navigate<VideoWorkoutSubtypeListViewModel>();
                }));
            }
        }

        /// <summary>
        /// This is async void so the load can start from the lifecycle hook. The history reloads on
        /// every appearance, not only the first.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();

            await UpdateVideoHistory();
        }

        public async Task UpdateVideoHistory()
        {
            ShowBlockingLoader = true;
            List<Services.Entity.DB.DBVideoHistory> historyResult = await _videoDataManager.GetVideoHistoryAsync();
            // Records whose Video is null are skipped and titles are trimmed, while a null result
            // gives an empty list. Source is set before the loader is turned off, so the
            // empty-state check triggered by that setter runs against the new list.
            Source = historyResult != null ? new ObservableCollection<VideoHistoryItemViewModel>(
                historyResult.Where(x => x.Video != null)
                .Select(x => new VideoHistoryItemViewModel(x.Id, x.Video?.Title?.Trim(), x.SeenTime))) : new ObservableCollection<VideoHistoryItemViewModel>();
            ShowBlockingLoader = false;
        }
    }
}
