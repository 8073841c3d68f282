/*
 * Drives the workout video screen. Initialize reads the video id from the navigation parameter,
 * builds the Overview and Equipment tabs and loads the video. A successful load fills the image,
 * stream URL, title and both tabs; a missing video shows an error dialog and closes the screen.
 * Commands then start, play, end or exit the workout. Completion records the viewing, asks for a
 * rating, stores it against the history id and replaces this screen with the recap. The state
 * flags raise change notifications so the bound view can follow them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Entity;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interrupters;
using CYRINO.Mobile.Util;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Modules.Video.ViewModels.Rate;
using CYRINO.Health.Core.Modules.Video.ViewModels.Details;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Modules.Video.ViewModels
{
    [BottomNavigation(TabBarType.Training)]
    public class WorkoutVideoViewModel : AlbevanViewModel<WorkoutVideoViewModel.WorkoutVideoViewModelParameters>, IVideoTracking
    {
        public class WorkoutVideoViewModelParameters : AlbevanViewModelParameter
        {
            /// <summary>
            /// Remote video Id
            /// </summary>
            public string VideoId { get; set; }
        }		
        private readonly IVideoDataManager _videoDataManager;
        readonly INativeVideoPlayerOpener _videoPlayerOpener;
        private readonly IVideoDBService _dbService;
        private bool _videoLoaded;
        private bool _videoStarted;
        private bool _repeatWorkout;
        private string _imagePath;
        private List<AlbevanViewModel> _tabs;
        private int _currentActiveTabIndex;
        /// <summary>
        /// Each command field is created on the first read of its property and reused afterwards.
        /// </summary>
        private AlbevanCommand _startWorkoutCommand;
        private AlbevanCommand _exitWorkoutCommand;
        private AlbevanCommand _videoCompliteCommand;
        private AlbevanCommand _videoPlayCommand;
        private AlbevanAsyncCommand _endWorkoutCommand;
        private bool _isVideoPlaying;
        private string _streamUrl;

        #region Styles
        public XStyle StartWorkoutButtonStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent30,
            Background_Pressed = AppRes.ColorGuide.Transparent50
        };

        public XStyle StartWorkoutTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Background = AppRes.ColorGuide.Transparent,
            Size = 27,
            Font = FontType.System_Light
        };

        public XStyle WorkoutInProgressStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Background = AppRes.ColorGuide.Transparent,
            Size = 12,
            Font = FontType.System_Regular
        };

        public XStyle EndWorkoutButtonStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Background = AppRes.ColorGuide.Green
        };

        public XStyle ButtonStyle { get; } = AppRes.StyleGuide.PrimaryButtonStyle;

        public XStyle TabButtonStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
            Size = 14,
            Font = FontType.System_Regular
        };
        #endregion

        public WorkoutVideoViewModel(INativeVideoPlayerOpener videoPlayerOpener,IVideoDataManager videoDataManager, IVideoDBService dbService)
        {
            _videoDataManager = videoDataManager;
            DisplayTitle = AppRes.Strings.WorkoutVideo;
            // Analytics events below report under the same screen title the user sees.
            AnalyticsTitle = DisplayTitle;
            _videoPlayerOpener = videoPlayerOpener;
            _dbService = dbService;
        }

        public override Task Initialize()
        {
            // Parameter must already be set when Initialize runs; a null Parameter throws here.
            VideoId = Parameter.VideoId;

            // Order matters: UpdateWorkoutVideo updates the overview at index 0 and equipment at
            // index 1 by position.
            Tabs = new List<AlbevanViewModel>
            {
                new VideoTabOverviewViewModel(),
                new VideoTabEquipmentViewModel()                                
            };
            
            // The returned task completes only after the screen is filled, or after the error
            // dialog has been shown and the screen closed.
            return UpdateWorkoutVideo();
        }

        public bool VideoLoaded
        {
            get => _videoLoaded;
            set
            {
                _videoLoaded = value;
                RaisePropertyChanged(nameof(VideoLoaded));
            }
        }

        /// <summary>
        /// Plain auto-property that raises no change notification.
        /// </summary>
        public int CurrentPosition { get; set; }

        public string ImagePath
        {
            get => _imagePath;
            set
            {
                _imagePath = value;
                RaisePropertyChanged(() => ImagePath);
            }
        }

        public string StreamUrl
        {
            get => _streamUrl;
            set
            {
                _streamUrl = value;
                RaisePropertyChanged(() => StreamUrl);
            }
        }

        public string VideoId { get; set; }

        public string VideoTitle { get; set; }

        public List<AlbevanViewModel> Tabs
        {
            get => _tabs;
            set
            {
                _tabs = value;
                RaisePropertyChanged(() => Tabs);
            }
        }

        public int CurrentActiveTabIndex
        {
            get => _currentActiveTabIndex;
            set
            {
                _currentActiveTabIndex = value;
                RaisePropertyChanged(() => CurrentActiveTabIndex);
            }
        }

        public bool VideoStarted
        {
            get => _videoStarted;
            set
            {
                _videoStarted = value;
                RaisePropertyChanged(() => VideoStarted); 
            }
        }

        public bool RepeatWorkout
        {
            get => _repeatWorkout;
            set { _repeatWorkout = value; RaisePropertyChanged(() => RepeatWorkout); }
        }

        public bool IsVideoPlaying
        {
            get => _isVideoPlaying;
            set
            {
                _isVideoPlaying = value;
                RaisePropertyChanged(nameof(IsVideoPlaying));
            }
        }

        /// <summary>
        /// Only flips the two state flags; opening the native player is left to VideoPlayCommand.
        /// </summary>
        public ICommand StartWorkoutCommand => _startWorkoutCommand ?? (_startWorkoutCommand = new AlbevanCommand(() =>
        {
            VideoStarted = true;
            IsVideoPlaying = true;
        }));
        
        public ICommand ExitWorkoutCommand => _exitWorkoutCommand ?? (_exitWorkoutCommand = new AlbevanCommand(() =>
        {
            NavigationService.Close(this);           
        }));

        /// <summary>
        /// EndWorkout starts OnVideoCompleted without awaiting it, so this command returns before
        /// the rating and recap navigation finish.
        /// </summary>
        public ICommand VideoCompliteCommand => _videoCompliteCommand ?? (_videoCompliteCommand = new AlbevanCommand(EndWorkout));

        public ICommand VideoPlayCommand => _videoPlayCommand ?? (_videoPlayCommand = new AlbevanCommand(() =>
        {
            AnalyticsEx.TrackAction($"Play Video: [{VideoTitle}]", AnalyticsTitle);
            // Plays StreamUrl, which UpdateWorkoutVideo fills from the iOS stream URL on every
            // platform.
            _videoPlayerOpener.Open(StreamUrl, true, ScreenName.WorkoutVideo);
        }));

        public ICommand EndWorkoutCommand => _endWorkoutCommand ?? (_endWorkoutCommand = new AlbevanAsyncCommand(async () =>
        {
            // Pauses before the alert. The answer then decides the outcome: Positive records
            // completion and rates, Negative closes without recording, and Neutral resumes
            // playback.
            IsVideoPlaying = false;
            var result = await AlertDialogService.ShowEndWorkoutAlert();
            switch (result)
            {
                case AlertAnswerType.Positive:
                    EndWorkout();
                    break;
                case AlertAnswerType.Negative:
                    await EndWorkoutWithoutSaving();
                    break;
                case AlertAnswerType.Neutral:
                    // On Android, resuming only sets the flag back for the view.
                    if (AppRes.Platform == PlatformType.Android)
                    {
                        IsVideoPlaying = true;
                    }
                    else
                    {
                        // On other platforms the native player is reopened, with the action posted
                        // to the main thread.
                        Dispatcher.RequestMainThreadAction(() => { VideoPlayCommand.Execute(null); }, true);
                    }                               
                    break;
            }
        }, this.CanExecuteCommand()));

        private void EndWorkout()
        {
            OnVideoCompleted();
        }

        /// <summary>
        /// Closes without calling WatchVideo, so no history entry, rating or recap is created.
        /// </summary>
        private async Task EndWorkoutWithoutSaving()
        {
            await NavigationService.Close(this);
        }

        /// <summary>
        /// Unlike the cached commands above, a new command is built on every read. It clears
        /// VideoStarted before closing the screen.
        /// </summary>
        public ICommand CloseCommand => new AlbevanCommand(() =>
        {
            VideoStarted = false;
            NavigationService.Close(this);
        });

        public void TrackVideoStart()
        {
            AnalyticsEx.TrackAction($"Play Video: [{VideoTitle}]", AnalyticsTitle);
        }

        public void TrackVideoCompleted()
        {
            AnalyticsEx.TrackAction($"Video {VideoTitle} was viewed", AnalyticsTitle);
        }

        public void TrackRemoteVideoStart()
        {
            // SpecifyKind only relabels local DateTime.Now as UTC; the clock value itself is not
            // converted.
            AnalyticsEx.TrackState("Video", "Remote Video start", $"Member started watching video {VideoTitle} at {DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Utc)}");
        }

        public void TrackRemoteVideoCompleted()
        {
            AnalyticsEx.TrackState("Video", "Remote Video viewed", $"Video {VideoTitle} was viewed");
        }


        /// <summary>
        /// Loads the video and fills the screen. If the video is missing, it hides the loader,
        /// shows an error and closes.
        /// </summary>
        private async Task UpdateWorkoutVideo()
        {
            // Both exit paths below hide this loader again, the error path before its dialog.
            this.ShowBlockingLoaderWithMessage(true, "Just grabbing your instructor. Your workout is coming!");
            // Load data
            var video = await _videoDataManager.GetVideoAsync(VideoId).ConfigureAwait(false);

            if (video == null)
            {
                this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
                await AlertDialogService.ShowOkDialog(ErrorGettingDataDialog.Title, ErrorGettingDataDialog.Message,ErrorGettingDataDialog.PositiveText);
                await NavigationService.Close(this);
                return;
            }
               
            // video is known to be non-null here, so the null-conditionals have no effect.
            ImagePath = video?.ImagePath;
            StreamUrl = video?.IosStreamURL;
            // The next two lines update the tabs by index to match the order set in Initialize; a
            // tab of another type at that index is skipped by the as-cast.
            VideoTitle = video?.Title?.Trim();
            (Tabs[0] as VideoTabOverviewViewModel)?.UpdateModel(video);
            (Tabs[1] as VideoTabEquipmentViewModel)?.UpdateModel(video);
            // Set only after the tabs are filled, so views keyed on it show a complete screen.
            VideoLoaded = true;
            this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
            Analytics.TrackView($"Workout Videos - [{VideoTitle}]");                     
        }
        
        /// <summary>
        /// Reached through VideoCompliteCommand and through a Positive answer to the end-workout
        /// alert.
        /// </summary>
        public async Task OnVideoCompleted()
        {
            VideoStarted = false;
            TrackRemoteVideoCompleted();
            // The history id returned by WatchVideo ties the later rating and the recap to this
            // viewing.
            var videoHistoryId = _videoDataManager.WatchVideo(VideoId);

            //ask rate
            RateStateInfoResult result = await NavigationService
                .Navigate<RateWorkoutViewModel, AlbevanViewModelParameter, RateStateInfoResult>(new AlbevanViewModelParameter());
            // A null result, when rating is skipped, leaves the history entry without a rating.
            if (result != null)
            {
                _dbService.UpdateVideoRate(videoHistoryId, result.Rating, result.Comment);
            }

            //Small delay for ios plyaer
            if (AppRes.Platform == PlatformType.iOS)
            {
                await Task.Delay(700);
            }

            // The recap receives the same history id that the rating was stored under.
            await NavigationService.Replace<WorkoutVideoViewModel, VideoRecapViewModel, VideoRecapViewModel.VideoRecapParameters>(new VideoRecapViewModel.VideoRecapParameters()
            {
                VideoHistoryId = videoHistoryId
            });
        }

        #region Localized Strings

        public string StartWorkoutString => "Start Workout";

        public string WorkoutInProgressString => "Workout in progress...";

        public string EndWorkoutString => "End Workout";

        /// <summary>
        /// These two labels are virtual, so a subclass can rename the tabs without touching the
        /// other strings.
        /// </summary>
        public virtual string TabOverviewString => "Overview";

        public virtual string TabEquipmentString => "Equipment";

        public string EndWorkoutMessageString => "Are you sure you want to end the workout early?";

        public string ExitWorkoutMessageString => "Are you sure you want to exit the workout early?";

        #endregion
    }
}
