/*
 * Screen for choosing how to record a cardio run for a program task: by manual entry, with heart
 * rate tracking, or without it. Initialize looks up the program status manager for the parameter's
 * UserProgramStatusId and finds the session content, which supplies the header, task name and
 * description. Each command logs an analytics action, tells the status manager which workout
 * template was chosen for the session and content, then replaces this screen with the matching
 * entry or workout screen. On every appearance the screen calls OnWorkoutForTaskCanceled on the
 * status manager.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Extensions;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Commands;
using MvvmCross.Plugins.Messenger;
using CYRINO.Health.Core.Messages;
using CYRINO.Health.Core.Modules.Programs.Messages;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks.TaskRun;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks
{
    public class DailyTaskRunSelectCardioViewModel : AlbevanViewModel<DailyTaskNavigationParameter>
    {
        private readonly ICommonWorkoutDataManager _workoutDataManager;
        private readonly IUserProgramsManager _userProgramsManager;

        public XStyle ButtonStyle { get; } = new XStyle(AppRes.StyleGuide.SecondaryButtonStyle)
        {
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.PlatformValue(AppRes.ColorGuide.Transparent, AppRes.ColorGuide.Gray9),
            Background_Disabled = AppRes.PlatformValue(AppRes.ColorGuide.Transparent, AppRes.ColorGuide.Gray12),
            Background_Focused = AppRes.PlatformValue(AppRes.ColorGuide.Transparent, AppRes.ColorGuide.Gray7),

            BorderColor = ColorSettings.PrimaryColor,
            BorderColor_Disabled = ColorSettings.PrimaryPressedColor,
            BorderColor_Pressed = ColorSettings.PrimaryPressedColor,
            BorderColor_Focused = ColorSettings.PrimaryPressedColor,
        };

        public XStyle HeaderStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12f,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green,
        };

        public XStyle TaskNameStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 17f,
            LineHeight = 21f,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
        };

        public XStyle DescriptionStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12f,
            LineHeight = 18f,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
        };

        public DailyTaskRunSelectCardioViewModel(
            IMembershipService membershipService,
            IProgramsManager manager,
            ICommonWorkoutDataManager workoutDataManager)
        {
            _workoutDataManager = workoutDataManager;
            // The user programs manager is bound to the current member's PartyId at construction,
            // so CurrentMember must be set when this view model is created.
            _userProgramsManager = manager.GetUserProgramsManager(membershipService.CurrentMember.PartyId);
            AnalyticsTitle = "Task: Select Cardio Workout";
        }

        protected IProgramStatusDataManager ProgramStatusModel { get; set; }
        protected SessionContentModel SessionContentModel { get; set; }


        /// <summary>
        /// Header, TaskName and Description read SessionContentModel, which stays unset until
        /// Initialize runs, so they can only be read after it.
        /// </summary>
        public string Header => SessionContentModel.Title;

        public string TaskName => SessionContentModel.ContentName;

        public string Description => SessionContentModel.ContentDescription;

        private ICommand _manualEntryCommand;
        public ICommand ManualEntryCommand => _manualEntryCommand ?? (_manualEntryCommand = new AlbevanAsyncCommand(async () =>
        {
            AnalyticsEx.TrackAction("Button: Manual Entry", AnalyticsTitle);
            // Manual entry records the manual workout template id from CardioWorkoutEventsMessage,
            // the same id TaskRunManualEntryViewModel puts in its finished message.
            ProgramStatusModel.OnWorkoutForTaskSelected(Parameter.SessionId, Parameter.SessionContentId, CardioWorkoutEventsMessage.ManualWorkoutTemplateId);

            // Replace is given this screen's type and the next one's, and the same
            // DailyTaskNavigationParameter is forwarded.
            await NavigationService.Replace<DailyTaskRunSelectCardioViewModel, TaskRunManualEntryViewModel, DailyTaskNavigationParameter>(Parameter);
            // The command keeps running for 500 ms after navigation completes.
            await Task.Delay(500);
        }));

        private ICommand _withHrCommand;
        public ICommand WithHeartRateCommand => _withHrCommand ?? (_withHrCommand = new AlbevanAsyncCommand(async () =>
        {
            AnalyticsEx.TrackAction("Button: Select With Heart Rate Tracking", AnalyticsTitle);
            // The heart rate option uses the free-flow template id, records it for the task, and
            // passes it as the workout parameter with ActivityType 1.
            var id = _workoutDataManager.GetFreeFlowWorkoutTemplateId();
            ProgramStatusModel.OnWorkoutForTaskSelected(Parameter.SessionId, Parameter.SessionContentId, id);

            var param = new CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr
            {
                Id = id,
                ActivityType = 1
            };

            // Both tracked options build the same parameter type from
            // CardioWorkoutWithoutHRViewModel; only the target screen differs, here
            // CardioWorkoutViewModel.
            await NavigationService.Replace<DailyTaskRunSelectCardioViewModel, CardioWorkoutViewModel, CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr>(param);
            await Task.Delay(500);
        }));

        private ICommand _withoutHrCommand;
        public ICommand WithOutHeartRateCommand => _withoutHrCommand ?? (_withoutHrCommand = new AlbevanAsyncCommand(async () =>
        {
            AnalyticsEx.TrackAction("Button: Select Without Heart Rate Tracking", AnalyticsTitle);

            // The option without heart rate uses its own template id and opens
            // CardioWorkoutWithoutHRViewModel.
            var id = _workoutDataManager.GetWithoutCardioWorkoutTemplateId();
            ProgramStatusModel.OnWorkoutForTaskSelected(Parameter.SessionId, Parameter.SessionContentId, id);

            var param = new CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr
            {
                Id = id,
                ActivityType = 1
            };

            await NavigationService.Replace<DailyTaskRunSelectCardioViewModel, CardioWorkoutWithoutHRViewModel, CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr>(param);
            await Task.Delay(500);
        }));

        public override Task Initialize()
        {
            // Must run before any command or text property is used, since they all read
            // ProgramStatusModel or SessionContentModel.
            ProgramStatusModel = _userProgramsManager.GetProgramStatusDataManager(Parameter.UserProgramStatusId);

            var details = ProgramStatusModel.GetStatusDetails();
            // Finds the session content within the program details by the parameter's
            // SessionContentId.
            SessionContentModel = details.Program.FindSessionContent(Parameter.SessionContentId);

            return base.Initialize();
        }

        public override void ScreenAppeared()
        {
            base.ScreenAppeared();
            // Runs after the base call on every appearance, the first included, so when this
            // screen is shown again the status manager is told the workout choice was canceled.
            ProgramStatusModel.OnWorkoutForTaskCanceled();
        }

        #region Localization

        /// <summary>
        /// Button labels are fixed English strings.
        /// </summary>
        public string ManualEntryButtonText => "Manual Entry";
        public string HeartRateButtonText => "With Heart Rate Tracking";
        public string WithoutHeartRateButtonText => "Without Heart Rate Tracking";
        #endregion
    }
}
