/*
 * Builds the recommendations list shown after a health assessment, together with the row view
 * models it uses. Initialize shows a blocking loader, then FillRecommendations reads the cached
 * result. The list starts with a coach message, then a Guides section that appears only if at
 * least one program resolves. Workouts and Articles sections follow, and a contact-coach row
 * closes the list. Workout and video rows come from the workout and video data managers; programs
 * come from the programs cache and are opened through the parent summary view model. A
 * cancellation check after each awaited fetch stops the build before Items is set.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.HealthAssessment.Services;
using CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Modules.Video.Services.Entity.DB;
using CYRINO.Health.Core.Modules.Video.ViewModels.Overview;
using CYRINO.Health.Core.Modules.Workouts;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Extensions.Openers;
using CYRINO.Health.Core.ViewModels.Interfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Entity.DB;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Coach.ViewModels;
using CYRINO.Health.Core.Modules.HealthAssessment.Extensions;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Result;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramDetails;
using CYRINO.Health.Core.Modules.Workouts.Enums;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse;
using CYRINO.Health.Core.Resources;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Recommendations
{
    public class HealthAssessmentSummaryRecommendationsViewModel: AlbevanViewModel
    {
        /// <summary>
        /// Section header texts and coach messages. They are placed into the list as fixed strings.
        /// </summary>
        public const string ProgrammTitle = "Guides";
        public const string WorkoutTitle = "Workouts";
        public const string ArticleTitle = "Articles";
        public const string CoachLaurenRecommendationText = "Thanks for taking the Health Assessment! Here are a few recommendations for you to get started with.";
        public const string ContactCoachLaurenMessage = "Want guidance that’s more personalized? A coach can work one-on-one with you.";

        private readonly IHealthAssessmentDataManager _haDataManager;

        private readonly IProgramsManager _programsManager;
        private readonly ISettingsService _settingsService;
        private readonly IVideoDataManager _videoDataManager;
        private readonly IWorkoutDataManager _workoutDataManager;

        /// <summary>
        /// Passed to each program row and from there to the parent's OpenProgram. It is not checked
        /// while the list is being built.
        /// </summary>
        private readonly CancellationToken _token;

        /// <summary>
        /// Weak reference to the summary screen. Program rows use it to open a program without
        /// keeping that screen alive.
        /// </summary>
        private readonly WeakReference _parent;

        public HealthAssessmentSummaryRecommendationsViewModel(WeakReference parent, IHealthAssessmentDataManager haDataManager, IProgramsManager programsManager,
            ISettingsService settingsService, IVideoDataManager videoDataManager, IWorkoutDataManager workoutDataManager, CancellationToken token)
        {
            DisplayTitle = "Recommendations";
            _programsManager = programsManager;
            _haDataManager = haDataManager;
            _settingsService = settingsService;
            _videoDataManager = videoDataManager;
            _workoutDataManager = workoutDataManager;
            _token = token;
            _parent = parent;
        }

        public override async Task Initialize()
        {
            // The loader stays up for the whole fill, including the network and download waits
            // inside it. It is hidden once the fill finishes or returns early.
            this.ShowBlockingLoaderWithMessage(true, "Coach Lauren is getting your recommendations. One moment!");
            await FillRecommendations();

            this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
        }

        /// <summary>
        /// Mixed row types, each a property-changed view model. Views tell them apart by their
        /// concrete type. Setting the list raises a change once, for the whole list.
        /// </summary>
        private List<IMvxNotifyPropertyChanged> _items;

        public List<IMvxNotifyPropertyChanged> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value); }
        }

        private DBHealthAssessmentResult _recomendations;

        /// <summary>
        /// Items is assigned only at the end. If the cached result is null or the "InitialLoad"
        /// token is cancelled, Items keeps its previous value, which is null on first load.
        /// </summary>
        private async Task FillRecommendations()
        {
            var ctoken = TokensController.GetCToken("InitialLoad");
            _recomendations = _haDataManager.GetCachedRecomendations();

            if (_recomendations != null)
            {
                var itemsList = new List<IMvxNotifyPropertyChanged>();
                // Lauren's Msg
                itemsList.Add(new SummaryCoachItemViewModel(CoachLaurenRecommendationText));

                var programs = await GetPrograms();
                // Checked after each awaited fetch, so a load cancelled during a slow fetch never
                // replaces the list.
                if (ctoken.IsCancellationRequested) return;

                // Guides get a header only when at least one program resolved. The Workouts and
                // Articles headers are added even when their sections are empty.
                if (programs.Any())
                {
                    itemsList.Add(new HeaderRecommendViewModel(ProgrammTitle));
                    itemsList.AddRange(programs);
                }

                itemsList.Add(new HeaderRecommendViewModel(WorkoutTitle));
                var workouts = await FillWorkouts();
                if (ctoken.IsCancellationRequested) return;

                itemsList.AddRange(workouts);

                itemsList.Add(new HeaderRecommendViewModel(ArticleTitle));
                // Each cached article record becomes one article row, in the cached order.
                itemsList.AddRange(
                    _recomendations.Articles.Select(x => new ArticleRecommendViewModel(x)));

                // Contact Lauren text
                itemsList.Add(new SummaryContactCoachItemViewModel(ContactCoachLaurenMessage));

                Items = itemsList;
            }
        }

        /// <summary>
        /// Programs are looked up only after the programs cache reports Success. Any other status
        /// gives an empty list and so hides the Guides section. Ids that fail to parse or resolve
        /// are skipped.
        /// </summary>
        private async Task<List<ProgramRecommendViewModel>> GetPrograms()
        {
            var result = new List<ProgramRecommendViewModel>();
            var status = await _programsManager.PrepareProgramsCacheAsync();
            if (status == NetworkStatus.Success)
            {
                foreach (var uProgram in _recomendations.Programs)
                {
                    var program = TryGetProgram(uProgram.ProgrammId);
                    if (program != null)
                    {
                        result.Add(new ProgramRecommendViewModel(program, _parent, _token));
                    } 
                }
            }
            return result;
        }

        /// <summary>
        /// Turns the stored string id into a Guid and looks up the program for the current user.
        /// Any exception is logged and gives null, so one bad id does not stop the others.
        /// </summary>
        private IProgramInfoModel TryGetProgram(string sProgramId)
        {
            IProgramInfoModel program = null;

            try
            {
                var programId = Guid.Parse(sProgramId);

                program = _programsManager
                    .CurrentUserProgramsManager
                    .GetProgramInfoModel(programId);

            }
            catch (ArgumentNullException ex)
            {
                Logger.Error(ex.TraceMessage());
            }
            catch (FormatException ex)
            {
                Logger.Error(ex.TraceMessage());
            }
            catch (Exception ex)
            {
                Logger.Error(ex.TraceMessage());
            }

            return program;
        }

        /// <summary>
        /// Returns workout rows first and video rows after them, each group in the order its data
        /// manager returns it.
        /// </summary>
        private async Task<List<IMvxNotifyPropertyChanged>> FillWorkouts()
        {
            var result = new List<IMvxNotifyPropertyChanged>();
            // A default LastUpdatedTime means the workout dictionary has not been fetched yet, so
            // it is downloaded before any workouts are looked up.
            if (_settingsService.GetSetting(DBSetting.Setting.LastUpdatedTime.ToString()).GetDateTime() == default(DateTime))
            {
                await _workoutDataManager.DownloadDataDictionaryAsync();
            }

            // Builds a comma-separated id list with a type prefix and a trailing comma. Cardio
            // "a" and "b" plus strength "x" give "c_a,c_b,s_x,". Videos go into a separate list,
            // and other content types are dropped.
            var ids = string.Empty;
            var videosIds = new List<string>();

            foreach (var recomendation in _recomendations.Workouts)
            {
                switch (recomendation.Type)
                {
                    case ALBEVAN.HealthAssessment.DTO.Enums.ContentType.Cardio:
                        ids += $"c_{recomendation.Url},";
                        break;
                    case ALBEVAN.HealthAssessment.DTO.Enums.ContentType.Strength:
                        ids += $"s_{recomendation.Url},";
                        break;
                    case ALBEVAN.HealthAssessment.DTO.Enums.ContentType.Video:
                        videosIds.Add(recomendation.Url);
                        break;
                    default:
                        break;
                }
            }

            // Both cardio and strength workouts are requested using the prefixed id string built
            // above.
            var workouts = _workoutDataManager.GetWorkouts(ids, WorkoutRequestType.Both);

            foreach (var workout in workouts)
            {
                // Each workout row gets a command that cancels the workout in progress before
                // selecting this one.
                workout.WorkoutSelectedCommand = new AlbevanCommand(() =>
                {
                    _workoutDataManager.CancelCurrentWorkout();
                    workout.Selected();
                }, this.CanExecuteCommand());
            }

            result.AddRange(workouts);

            // Video ids are fetched in one async call and each result is wrapped in a video row.
            var videos = await _videoDataManager.GetVideoListByIdAsync(videosIds);

            result.AddRange(videos.Select(x => new VideoItemViewModel(x, _videoDataManager)).ToList());

            return result;
        }
    }

    /// <summary>
    /// Row for a recommended program. It copies the name, tile image, duration and tags from the
    /// model, and opens the program through the parent summary screen.
    /// </summary>
    public class ProgramRecommendViewModel: MvxNotifyPropertyChanged
    {
        private readonly IProgramInfoModel _programModel;
        private readonly WeakReference _parent;
        private readonly CancellationToken _token;

        public ProgramRecommendViewModel(IProgramInfoModel model, WeakReference parent, CancellationToken token)
        {
            _programModel = model;
            _parent = parent;
            _token = token;
            this.Title = model.Name;
            this.TileImageUrl = model.TileImageUrl;
            // The duration value and interval are joined and lower-cased, so 4 and an interval
            // whose text is "Weeks" give "4 weeks".
            this.Duration = $"{model.DurationValue} {model.DurationInterval}".ToLower();
            // Each tag becomes a tag view model holding only its text.
            this.Tags = model.Tags.Select(t => new TagViewModel(t.Text)).ToList();
        }

        public string Title { get; set; }
        public string TileImageUrl { get; set; }
        public string Duration { get; set; }

        public List<TagViewModel> Tags { get; set; }

        public XStyle TitleTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Bold,
            Size = 14,
            LineHeight = 10,
            LetterSpacing = 0.25f
        };

        public XStyle DurationTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 12,
            LineHeight = 9,
            LetterSpacing = 0.2f

        };

        /// <summary>
        /// Gives null once the summary screen has been collected, or when the target is not a
        /// HealthAssessmentSummaryViewModel.
        /// </summary>
        private HealthAssessmentSummaryViewModel Parent
        {
            get
            {
                if (_parent.IsAlive)
                {
                    return _parent.Target as HealthAssessmentSummaryViewModel;
                }
                return null;
            }
        }

        private AlbevanAsyncCommand _openProgramCommand;

        public ICommand OpenProgramCommand
        {
            get
            {
                _openProgramCommand = _openProgramCommand ?? new AlbevanAsyncCommand(async () =>
                {

                    // Opening is handed to the summary screen, with this program's id and the
                    // shared token. The two null arguments are passed as given.
                    await Parent.OpenProgram(_programModel.ProgramId, null, null, _token);

                });
                return _openProgramCommand;
            }
        }
    }



    /// <summary>
    /// Section header row with a title, a divider colour and a header text style.
    /// </summary>
    public class HeaderRecommendViewModel: MvxNotifyPropertyChanged
    {
        public string Title { get; }

        public XColor DividerColor => AppRes.ColorGuide.Gray10;

        public XStyle HeaderStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.RobotoSlab_Light,
            Size = 12f,
            LineHeight = 8f,
        };

        public HeaderRecommendViewModel(string title)
        {
            Title = title;
        }
    }

    /// <summary>
    /// Last row of the list. It shows the coach message plus a button that records a "Coaching"
    /// analytics action and then moves to the coaching screen.
    /// </summary>
    public class SummaryContactCoachItemViewModel: SummaryCoachItemViewModel
    {
        public string ButtonTitle => "Go to Coaching";
        public XStyle ButtonStyle { get; } = new XStyle(AppRes.StyleGuide.SecondaryButtonStyle)
        {
            Size = 12f,
            BorderWidth = 1,
            BorderRadius = 4
        };

        public SummaryContactCoachItemViewModel(string contactCoachLaurenMessage) : base(contactCoachLaurenMessage)
        {
        }

        private ICommand _coachingCommand;

        public ICommand CoachingCommand
        {
            get
            {
                _coachingCommand = _coachingCommand ?? new AlbevanCommand(() =>
                {
                    // The analytics action is tracked before navigation starts.
                    AnalyticsEx.TrackAction("Coaching", AnalyticsTitle);
                    NavigationService.Navigate<CoachingViewModel>();
                }, this.CanExecuteCommand());
                return _coachingCommand;
            }
        }
    }
}
