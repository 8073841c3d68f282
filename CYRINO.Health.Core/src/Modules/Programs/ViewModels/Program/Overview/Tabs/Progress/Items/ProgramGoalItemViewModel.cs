/*
 * Represents the goal card in the progress list. One constructor takes ids and leaves the goal
 * text empty; the other copies the ids and the text from a stored program goal. GoalText drives
 * GoalVisible, which in turn decides the edit button visibility, the background color and the
 * button style. IsVisible hides the card only when there is no goal text, no coaching button and
 * no edit button. One command opens the goal editor with the session content, program and status
 * ids; the other opens the coach contact screen with the program id.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Programs.Models.NavigationModels;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ContactCoach;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items
{
    public class ProgramGoalItemViewModel : BaseProgressItemViewModel
    {
        private string _goalText;
        private readonly Guid _programId;
        private readonly Guid _userProgramStatusId;
        private readonly Guid _sessionContentId;
        private readonly bool _editEnabled;
        /// <summary>
        /// Starts true, but both constructors overwrite it with the coaching flag.
        /// </summary>
        private bool _isTrackButtonVisible = true;

        public XStyle TitleStyle { get; } = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = 12,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green,
        };

        public XStyle GoalNameStyle { get; } = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = 21,
            LineHeight = 21,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            LetterSpacing = 0.3f,
        };

        public ProgramGoalItemViewModel(
            Guid programId,
            Guid userProgramStatusId,
            SessionContentModel setGoalSessionContent,
            bool coachingEnabled,
            bool editGoalEnabled)
        {
            // With no goal text, GoalVisible is false. The edit button therefore stays hidden even
            // when editGoalEnabled is true, the background is Gray12 and the primary button style
            // applies.
            _programId = programId;
            _userProgramStatusId = userProgramStatusId;
            _sessionContentId = setGoalSessionContent.SessionContentId;
            Title = setGoalSessionContent.ContentName;
            _isTrackButtonVisible = coachingEnabled;
            _editEnabled = editGoalEnabled;
        }

        public ProgramGoalItemViewModel(
            DBUserProgramGoal programGoal,
            SessionContentModel setGoalSessionContent,
            bool coachingEnabled,
            bool editGoalEnabled)
        {
            _programId = programGoal.ProgramId;
            _userProgramStatusId = programGoal.UserProgramStatusId;
            _sessionContentId = setGoalSessionContent.SessionContentId;
            Title = setGoalSessionContent.ContentName;
            // Goes through the setter, so the GoalVisible and ButtonStyle notifications are raised
            // during construction.
            GoalText = programGoal.GoalText;
            _isTrackButtonVisible = coachingEnabled;
            _editEnabled = editGoalEnabled;
        }

        public string Title { get; }

        public string ButtonText { get; } = "Stay on Track with Coaching";

        public string GoalText
        {
            get => _goalText;
            set
            {
                // GoalVisible and ButtonStyle are computed from GoalText, so their notifications
                // are raised here after the value changes.
                SetProperty(ref _goalText, value);
                RaisePropertyChanged(() => GoalVisible);
                RaisePropertyChanged(() => ButtonStyle);
            }
        }

        /// <summary>
        /// For example, a card with no goal text and coaching disabled is hidden, because the edit
        /// button also needs goal text.
        /// </summary>
        public bool IsVisible => GoalVisible || IsTrackButtonVisible || IsEditButtonVisible;

        public bool GoalVisible => !string.IsNullOrEmpty(GoalText);

        public bool IsTrackButtonVisible
        {
            get => _isTrackButtonVisible;
            set => SetProperty(ref _isTrackButtonVisible, value);
        }

        public bool IsEditButtonVisible => _editEnabled && GoalVisible;

        /// <summary>
        /// Each read builds a new command object that navigates to the goal editor with the stored
        /// ids.
        /// </summary>
        public ICommand EditOutcomeGoal => new AlbevanCommand(() =>
        {
            NavigationService.Navigate<CreateProgramGoalViewModel, CreateProgramGoalViewModel.Parameters>(new CreateProgramGoalViewModel.Parameters
            {
                SessionContentId = _sessionContentId,
                ProgramId = _programId,
                UserProgramStatusId = _userProgramStatusId,
            });
        });

        public ICommand StayTrackCommand => new AlbevanCommand(() =>
        {
            var parameters =
                new ProgramsNavigationParameter(_programId);

            NavigationService.Navigate<ContactCoachLaurenViewModel, ProgramsNavigationParameter>(parameters);
        });

        public XColor BackgroundColor => GoalVisible
            ? AppRes.ColorGuide.White
            : AppRes.ColorGuide.Gray12;

        /// <summary>
        /// Once a goal exists the button switches to the secondary style; before that it uses the
        /// primary style.
        /// </summary>
        public XStyle ButtonStyle => GoalVisible
            ? AppRes.StyleGuide.SecondaryButtonStyle
            : AppRes.StyleGuide.PrimaryButtonStyle;
    }
}
