/*
 * Loads one exercise by the Id passed in Parameter and maps it into bindable properties for a
 * detail screen: titles, steps sorted by order, muscle and equipment text drawn from tags, and
 * image and video URLs. A missing exercise shows a toast and leaves those properties unset.
 * CurrentPosition is saved to and restored from the state bundle as a string. The video command
 * opens a native player resolved from the container, and the tracking methods send analytics
 * events labelled with Subtitle. ExerciseStepModel is the row type for one numbered step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises.Details
{
    public class ExerciseDetailViewModel : AlbevanViewModel<ExerciseDetailViewModel.Parameters>
    {
        #region Public Properties

        /// <summary>
        /// Filled by Initialize; null when the data manager found no exercise for the Id.
        /// </summary>
        public DBExercise Exercise { get; set; }

        /// <summary>
        /// Only persisted through the bundle here; its meaning is set by whatever view reads and
        /// writes it.
        /// </summary>
        public int CurrentPosition { get; set; }

        public XStyle SubheadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17f
        };
         
        public XStyle ExerciseInProgress { get; } = new XStyle
        {  
            Text = AppRes.ColorGuide.Gray5,

            Background = AppRes.ColorGuide.Transparent,
            Size = 12f,
            Font = FontType.System_Regular
        };

        public XStyle TitleStyle{get;} = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.RobotoSlab_Light,
            Size = 21f
        };

        public XStyle Caption2BoldStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Bold,
            Size = 12f
        };

        #endregion

        #region Construct

        public ExerciseDetailViewModel(IWorkoutDataManager workoutDataManager, IToastHelper toastHelper)
        {
            _workoutDataManager = workoutDataManager;
            _toastHelper = toastHelper;
        }

        #endregion

        #region Private Fields

        private int _exerciseId;
        private readonly IWorkoutDataManager _workoutDataManager;
        private readonly IToastHelper _toastHelper;

        #endregion

        #region Bundle

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // Stored as text because bundle data holds strings; ReloadFromBundle parses it back.
            bundle.Data[nameof(CurrentPosition)] = CurrentPosition.ToString();
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            // Absent keys leave CurrentPosition unchanged; int.Parse throws on text that is not a
            // whole number, which the ToString above never produces.
            if (state.Data.TryGetValue(nameof(CurrentPosition), out var position))
            {
                CurrentPosition = int.Parse(position);
            }
        }

        #endregion

        #region Initialize
        /// <summary>
        /// Runs synchronously on the calling thread, so the blocking loader flags bracket the whole
        /// load.
        /// </summary>
        public override Task Initialize()
        {
            _exerciseId = Parameter.Id;

            ShowBlockingLoader = true;

            Exercise = _workoutDataManager.GetExercise(_exerciseId);
            // On a missing exercise the loader is hidden and Initialize returns early, so titles,
            // steps, tags and URLs all keep their defaults.
            if (Exercise == null)
            {
                _toastHelper.ShowMessage(AppRes.Strings.ExerciseInformationError, ToastType.Default);
                ShowBlockingLoader = false;
                return base.Initialize();
            }

            Subtitle = Exercise.Name;
            DisplayTitle = AppRes.Strings.ExerciseDetails;
            AnalyticsTitle = "Exercise Detail: " + Subtitle;
            // Set here as well as in DefineExerciseTags so the label exists even when the exercise
            // has no tags.
            EquipmentLabel = AppRes.Strings.EquipmentLabel;
            // Steps are copied into display models sorted by Order, e.g. stored orders 3, 1, 2
            // become rows 1., 2., 3.
            Steps = Exercise.Steps.OrderBy(s => s.Order).Select(s => new ExerciseStepModel
            {
                Order = s.Order,
                Description = s.Description
            }).ToList();
            DefineExerciseTags();

            // A missing Video falls back to empty strings for both URLs rather than null.
            var photoUrl = this.Exercise.Video != null ? this.Exercise.Video.PhotoUrl : string.Empty;
            var videoUrl = this.Exercise.Video != null ? this.Exercise.Video.VideoUrl : string.Empty;

            this.ImageURL = photoUrl.ToPhotoUrl();
            this.VideoURL = videoUrl;
            // True only when the video URL is non-empty, so an exercise without Video gets
            // HasVideo false.
            this.HasVideo = !string.IsNullOrEmpty(this.VideoURL);

            CYRINO.Mobile.Util.Analytics.TrackView($"Exercise Details: [{Exercise.Name}]", null);

            ShowBlockingLoader = false;

            return base.Initialize();
        }

        /// <summary>
        /// Rebuilds muscle and equipment text from Exercise.Tags; Exercise must be non-null before
        /// calling.
        /// </summary>
        public void DefineExerciseTags()
        {
            if (Exercise.Tags != null)
            {
                // Tags are matched by exact type text; values keep their stored order when joined.
                var muscleTags = Exercise.Tags.Where(t => t.Type == "Muscle Group").Select(t => t.Value);
                // Joined with comma and space, e.g. values A and B give "A, B"; no matching tags
                // give null so the view can hide the row.
                Muscles = muscleTags.Count() > 0 ? string.Join(", ", muscleTags) : null;
                // More than one muscle uses the focus-muscles label; one or none uses the
                // primary-muscle label.
                MusclesLabel = muscleTags.Count() > 1 ? AppRes.Strings.FocusMusclesLabel : AppRes.Strings.PrimaryMuscleLabel;
                EquipmentLabel = AppRes.Strings.EquipmentLabel;

                var equipmentTags = Exercise.Tags.Where(t => t.Type == "Equipment").Select(t => t.Value);
                Equipment = equipmentTags.Any() ? string.Join(", ", equipmentTags) : null;
            }
            else
            {
                // MusclesLabel and EquipmentLabel are left as they were when there are no tags.
                Equipment = null;
                Muscles = null;
            }
        }

        private bool _isVideoPlaying;

        /// <summary>
        /// Raises change notification on every set, even when the value is unchanged.
        /// </summary>
        public bool IsVideoPlaying
        {
            get => _isVideoPlaying;
            set
            {
                _isVideoPlaying = value;
                RaisePropertyChanged(() => IsVideoPlaying);
            }
        }

        private string _imageUrl;
        public string ImageURL
        {
            get => _imageUrl;
            set => SetProperty(ref _imageUrl, value);
        }

        private string _videoUrl;
        public string VideoURL
        {
            get => _videoUrl;
            set => SetProperty(ref _videoUrl, value);
        }

        private string _subtitle;
        public string Subtitle
        {
            get => _subtitle;
            set => SetProperty(ref _subtitle, value);
        }

        private string _muscles;
        public string Muscles
        {
            get => _muscles;
            set => SetProperty(ref _muscles, value);
        }

        private string _musclesLabel;
        public string MusclesLabel
        {
            get => _musclesLabel;
            set => SetProperty(ref _musclesLabel, value);
        }

        private string _equipment;
        public string Equipment
        {
            get => _equipment;
            set => SetProperty(ref _equipment, value);
        }

        private string _equipmentLabel;
        public string EquipmentLabel
        {
            get => _equipmentLabel;
            set => SetProperty(ref _equipmentLabel, value);
        }

        private List<ExerciseStepModel> _steps;
        public List<ExerciseStepModel> Steps
        {
            get => _steps;
            set => SetProperty(ref _steps, value);
        }

        private bool _isStarted;
        public bool IsVideoStarted
        {
            get => _isStarted;
            set => SetProperty(ref _isStarted, value);
        }
        private bool _hasVideo;
        public bool HasVideo
        {
            get => _hasVideo;
            set => SetProperty(ref _hasVideo, value);
        }
        #endregion

        #region Tracking

        /// <summary>
        /// Tracking calls are not made by this view model; the view calls them as playback starts
        /// and ends.
        /// </summary>
        public void TrackVideoCompleted()
        {
            AnalyticsEx.TrackState("Video", "Video viewed", $"Video {this.Subtitle} was viewed");
        }

        public void TrackVideoStart()
        {
            AnalyticsEx.TrackState("Video", "Video start", $"Member started watching video {this.Subtitle} at {DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Utc)}");
        }

        public void TrackRemoteVideoCompleted()
        {
            AnalyticsEx.TrackState("Video", "Remote Video viewed", $"Video {this.Subtitle} was viewed");
        }

        public void TrackRemoteVideoStart()
        {
            AnalyticsEx.TrackState("Video", "Remote Video start", $"Member started watching video {this.Subtitle} at {DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Utc)}");
        }

        #endregion

        #region Video controls

        AlbevanCommand _videoPlayCommand;

        public ICommand VideoPlayCommand
        {
            get
            {
                // Created once on first read and cached, so bindings reuse the same command.
                return _videoPlayCommand 
                   ?? (_videoPlayCommand = new AlbevanCommand(() => VideoPlayerOpener.Open(VideoURL, false,ScreenName.NotForSave)));
            }
        }
        #endregion

        #region Native Player

        /// <summary>
        /// Resolved from the container on each read rather than held in a field.
        /// </summary>
        protected INativeVideoPlayerOpener VideoPlayerOpener
        {
            get
            {
                return Mvx.Resolve<INativeVideoPlayerOpener>();
            }
        }
        #endregion

        #region Nested classes  

        /// <summary>
        /// Navigation parameter; Initialize reads Id to load the exercise.
        /// </summary>
        public class Parameters : AlbevanViewModelParameter
        {
            /// <summary>
            /// Id of exercise
            /// </summary>
            public int Id { get; set; }
        }

        #endregion
    }

    /// <summary>
    /// Display row for one exercise step, built in Initialize from stored steps.
    /// </summary>
    public class ExerciseStepModel
    {
        public int Order { get; set; }

        /// <summary>
        /// Order 3 gives "3." for the step's number column.
        /// </summary>
        public string OrderLabel
        {
            get => $"{Order}.";
        }

        public string Description { get; set; }

        public XStyle Caption2LightStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray7,
            Text_Pressed = AppRes.ColorGuide.Gray7,
            Text_Disabled = AppRes.ColorGuide.Gray7,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 12f
        };

    }

}
