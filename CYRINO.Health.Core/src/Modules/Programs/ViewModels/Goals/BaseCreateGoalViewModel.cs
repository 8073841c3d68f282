/*
 * Drives a screen where the user types a short goal, counts its characters against a limit, and
 * enables saving only for non-blank text within that limit. The generic base owns the text, the
 * counter, the save-button state, cancel and styling, while derived classes set MaxCharCount and
 * supply SaveCommand. CreateProgramGoalViewModel loads the program status for its parameters and
 * picks an existing goal to edit, or none. On save it either edits that goal and publishes
 * GoalUpdateMessage, or creates a goal and publishes GoalCreatedMessage, and then closes.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Messages;
using CYRINO.Health.Core.ViewModels;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.Resources;
using MvvmCross.Plugins.Messenger;
using Mvx = MvvmCross.Platform.Mvx;


namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Goals 
{
    /// <summary>
    /// Constant prompt texts for confirming a goal, kept on a non-generic class so they can be
    /// referenced without a type argument.
    /// </summary>
    public abstract class BaseCreateGoalViewModel
    {
        public const string SetGoalMessageTitle = "Do you want to set this as your goal for the week?";
        public const string SetGoalMessageBody = "Choose wisely! Once set, this behavior goal cannot be changed until the following week.";
        public const string SetGoalMessagePositiveText = "Set Goal";
    }

    public abstract class BaseCreateGoalViewModel<TParam> : AlbevanViewModel<TParam>
        where TParam : AlbevanViewModelParameter
    {
        #region Private Fields

        private string _goalText;
        private int _charCounter;
        private bool _isSaveButtonActive;
        private ICommand _cancelCommand;

        #endregion

        #region Albevan Properties

        /// <summary>
        /// Upper bound on the goal's character count. Derived constructors set it (100 for program
        /// goals), and both the CharCounter getter and the save rule compare against it.
        /// </summary>
        public int MaxCharCount { get; protected set; }

        #endregion

        #region Albevan Lifecycle

        /// <summary>
        /// Derived Initialize methods do their own setup before calling this one. An edited goal's
        /// text is therefore already loaded here, the save button is still reset to inactive, and
        /// it only turns on again when GoalText next changes.
        /// </summary>
        public override Task Initialize()
        {
            IsSaveButtonActive = false;
            HeatingUpCharCounter();

            return base.Initialize();
        }

        /// <summary>
        /// For empty text, storing a count of 0 makes CharCounter report the full MaxCharCount as
        /// remaining, and the save button stays inactive because the text is blank. Non-empty text
        /// leaves the counter untouched.
        /// </summary>
        private void HeatingUpCharCounter()
        {
            if (string.IsNullOrEmpty(GoalText))
            {
                CharCounter = 0;
            }
        }

        #endregion

        #region Public Properties

        public string GoalText
        {
            get => _goalText;
            set
            {
                // _goalText must be assigned before CharCounter, because the CharCounter setter
                // reads _goalText to decide whether saving is allowed.
                _goalText = value;
                CharCounter = _goalText.CharsLength();
                RaisePropertyChanged(() => GoalText);
            }
        }

        /// <summary>
        /// Stores the used character count but reports the remaining count, floored at 0. With
        /// MaxCharCount 100, a count of 30 reads back as 70. A count of 120 reads back as 0 and,
        /// being over the limit, turns the save button off.
        /// </summary>
        public int CharCounter
        {
            get => System.Math.Max(MaxCharCount - _charCounter, 0);
            set
            {
                _charCounter = value;
                // Saving is allowed only when the count is between 0 and MaxCharCount inclusive
                // and the text has a non-whitespace character. Recomputing it here keeps the
                // button in step with every text change.
                IsSaveButtonActive = _charCounter <= MaxCharCount && _charCounter >= 0
                                     && !string.IsNullOrWhiteSpace(_goalText);
                RaisePropertyChanged(() => CharCounter);
            }
        }

        public bool IsSaveButtonActive
        {
            get => _isSaveButtonActive;
            set
            {
                _isSaveButtonActive = value;
                RaisePropertyChanged(() => IsSaveButtonActive);
            }
        }

        /// <summary>
        /// Created once on first access and reused; it closes this view model without saving
        /// anything.
        /// </summary>
        public ICommand CancelCommand => _cancelCommand ??
                                         (_cancelCommand = new AlbevanCommand(() => { NavigationService.Close(this); }));

        /// <summary>
        /// Each derived screen supplies its own save behavior, which decides what gets persisted
        /// and which message is published.
        /// </summary>
        public abstract ICommand SaveCommand { get; }

        public string CreateDescriptionText { get; protected set; }

        public string PlaceHolderText { get; protected set; }

        public string SaveButtonText { get; } = "Save Goal";

        #endregion

        #region Styles

        public XStyle DescriptionTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,

            Font = FontType.System_Regular,
            Size = 14
        };

        public XStyle PlaceholderTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray10,
            Text_Pressed = AppRes.ColorGuide.Gray10,
            Text_Disabled = AppRes.ColorGuide.Gray10,

            Font = FontType.RobotoSlab_Light,
            Size = 21
        };

        public XStyle TextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.RobotoSlab_Light,
            Text_Hint = AppRes.ColorGuide.Gray10,
            Text_Hint_Pressed = AppRes.ColorGuide.Gray10,
            Text_Hint_Disabled = AppRes.ColorGuide.Gray10,
            Size = 21
        };

        public XStyle SaveButtonStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Green,
            Background_Disabled = AppRes.ColorGuide.Gray11,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Focused = AppRes.ColorGuide.GreenDark,
            BorderRadius = 3,
            BorderWidth = 0,

            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Text_Focused = AppRes.ColorGuide.White,

            Font = FontType.System_Regular,
            Size = 16,
            LetterSpacing = 0.6f
        };

        public XColor SeparatorColor { get; } = AppRes.ColorGuide.Gray11;

        public XColor CursorColor { get; } = AppRes.ColorGuide.GreenLight;

        #endregion
    }

    /// <summary>
    /// Creates or edits the program goal tied to one session content item; the parameters identify
    /// the user program status, the program and that content.
    /// </summary>
    public class
        CreateProgramGoalViewModel : BaseCreateGoalViewModel<
            CreateProgramGoalViewModel.
            Parameters>
    {
        protected IProgramStatusDataManager ProgramStatusDataManager { get; private set; }

        protected IUserProgramStatusDetailsModel StatusDetailsModel { get; private set; }

        public class Parameters : AlbevanViewModelParameter
        {
            public Guid SessionContentId { get; set; }

            public Guid ProgramId { get; set; }

            public Guid UserProgramStatusId { get; set; }

            public Parameters()
            {
            }
        }

        #region Private Data

        private ICommand _saveCommand;
        /// <summary>
        /// Existing goal chosen in Initialize; null means SaveCommand creates a new goal instead of
        /// editing.
        /// </summary>
        private DBUserProgramGoal _programGoalToEdit;
        private readonly IProgramsManager _manager;

        #endregion

        /// <summary>
        /// Sets the 100-character limit before Initialize runs, since the base counter logic reads
        /// MaxCharCount.
        /// </summary>
        public CreateProgramGoalViewModel(IProgramsManager manager)
        {
            _manager = manager;
            MaxCharCount = 100;
            AnalyticsTitle = "Set Program Goal";
        }

        #region Lifecycle

        /// <summary>
        /// Needs Parameter to be set. It gets the status data manager from the parameters' ids,
        /// loads the status details, picks the goal to edit, and finds the session content that
        /// supplies the title, placeholder and description.
        /// </summary>
        public override Task Initialize()
        {
            ProgramStatusDataManager = _manager.CurrentUserProgramsManager.GetProgramStatusDataManager(
                Parameter.UserProgramStatusId, Parameter.ProgramId);

            StatusDetailsModel = ProgramStatusDataManager.GetStatusDetails();

            _programGoalToEdit = FindGoalToEdit(StatusDetailsModel.UserProgramGoals, Parameter.SessionContentId);

            var currentContent = StatusDetailsModel.Program.FindSessionContent(Parameter.SessionContentId);

            if (_programGoalToEdit != null)
            {
                GoalText = _programGoalToEdit.GoalText;
                // A goal stored without a session link is attached to the current content here, so
                // a later EditProgramGoal persists that link along with the new text.
                if (!_programGoalToEdit.SessionContentId.HasValue)
                {
                    _programGoalToEdit.SessionContentId = currentContent.SessionContentId;
                }

                DisplayTitle = $"Edit {currentContent.ContentName}";
            }
            else
            {
                DisplayTitle = $"Set {currentContent.ContentName}";
            }

            PlaceHolderText = currentContent.ContentHelp;
            CreateDescriptionText = currentContent.ContentDescription;

            CharCounter = MaxCharCount;

            return base.Initialize();
        }

        public override void ScreenAppeared()
        {
            // Raises the save-button state again so a view bound after Initialize picks up the
            // current value.
            RaisePropertyChanged(() => IsSaveButtonActive);

            base.ScreenAppeared();
        }

        /// <summary>
        /// Prefers the goal whose SessionContentId matches. If none matches and every goal has a
        /// null SessionContentId, it falls back to the first goal. For id X, goals [null, null]
        /// give the first goal, [null, Y] give null, and an empty list gives null.
        /// </summary>
        private DBUserProgramGoal FindGoalToEdit(System.Collections.Generic.List<DBUserProgramGoal> allGoals,
            Guid sessionContentId)
        {
            var goalToEdit = allGoals.FirstOrDefault(x => x.SessionContentId == sessionContentId);

            if (goalToEdit == null && allGoals.Count > 0)
            {
                var isAllNullable = allGoals.All(x => x.SessionContentId == null);
                if (isAllNullable)
                {
                    goalToEdit = allGoals.FirstOrDefault();
                }
            }

            return goalToEdit;
        }

        #endregion

        public override ICommand SaveCommand =>
            _saveCommand ?? (_saveCommand = new AlbevanCommand(() =>
            {
                AnalyticsEx.TrackAction("Button: Save Program Goal", AnalyticsTitle);

                // With no loaded goal a new one is created; otherwise the loaded goal is updated
                // and GoalUpdateMessage with true is published. Both paths then close the screen.
                if (_programGoalToEdit == null)
                {
                    CreateProgramGoal();
                    NavigationService.Close(this);
                }
                else
                {
                    EditProgramGoal();
                    Mvx.Resolve<IMvxMessenger>().Publish(new GoalUpdateMessage(this,  true));
                    NavigationService.Close(this);
                }
            }));

        private void CreateProgramGoal()
        {
            // The goal is linked only by the session content id, because the first argument is
            // null. The created message hands subscribers the same text with the Program goal
            // type.
            ProgramStatusDataManager.CreateProgramGoal(null, Parameter.SessionContentId, GoalText);
            Mvx.Resolve<IMvxMessenger>()
                .Publish(new GoalCreatedMessage(this, GoalText, HealthyGoalType.Program));
        }

        private void EditProgramGoal()
        {
            // Updates the goal object loaded in Initialize, which may carry a SessionContentId
            // filled in there, and hands it to the data manager to persist.
            _programGoalToEdit.GoalText = GoalText;
            ProgramStatusDataManager.EditProgramGoal(_programGoalToEdit);
        }
    }
}
