/*
 * Lets the user type a custom behavior goal for a session group and save it. Initialize resolves
 * the program status manager from the parameters and uses the session content's help text as the
 * placeholder. SaveCommand asks for confirmation, stores the goal text without a goal set,
 * publishes GoalCreatedMessage and closes the selection screen that opened this one.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

using MvvmCross.Plugins.Messenger;

using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Messages;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Behaviour
{
    public class CreateBehaviorGoalViewModel : BaseCreateGoalViewModel<CreateBehaviorGoalViewModel.Parameters>
    {
        readonly IProgramsManager _manager;
		readonly IMvxMessenger _messenger;

        protected IProgramStatusDataManager ProgramStatusDataManager { get; private set; }

		public CreateBehaviorGoalViewModel(IProgramsManager manager, IMvxMessenger messenger)
		{
			_manager = manager;
			_messenger = messenger;
			// The goal text is capped at 60 characters, and the counter starts at that full limit.
			MaxCharCount = 60;
            CharCounter = MaxCharCount;
            DisplayTitle = "Custom Behavior Goal";
            AnalyticsTitle = "Custom Behavior Goal";
            CreateDescriptionText = "Setting a SMART behavior goal is the foundation to a successful week. " +
                "Remember, once you save your behavior goal, you will not be able to edit it.";
		}

        public override Task Initialize()
        {
            var userProgramsDataManager = _manager.GetUserProgramsManager(MembershipService.CurrentMember.PartyId);
            ProgramStatusDataManager = userProgramsDataManager.GetProgramStatusDataManager(Parameter.UserProgramStatusId, Parameter.ProgramId);

            // Parameter.SessionContentId must name content in the program, because its ContentHelp
            // is read directly.
            var sessionContent = ProgramStatusDataManager.GetStatusDetails().Program.FindSessionContent(Parameter.SessionContentId);
            PlaceHolderText = sessionContent.ContentHelp;
            return base.Initialize();
        }

        ICommand _saveCommand;
        public override ICommand SaveCommand
        {
            get
            {
                // A fresh command is built on each get, but only the first one is cached and
                // returned afterwards.
                ICommand goalExists = new AlbevanAsyncCommand(async () =>
                {
                    var result = await AlertDialogService.ShowConfirmationDialog(
                                "Do you want to set this as your goal for the week?",
                                "Choose wisely! Once set, this behavior goal cannot be changed until the following week.",
                                "Set Goal", "Cancel");

                    if (!result)
                        return;

                    "Create Custom Behavior Goal".TrackAction(AnalyticsTitle);

                    // A null goal set id marks the goal as typed rather than picked from a
                    // predefined set.
                    ProgramStatusDataManager.AddUserSessionGroupGoal(Parameter.SessionGroupId, GoalText,
                        null, Parameter.SessionContentId);
                    _messenger.Publish(new GoalCreatedMessage(this, GoalText, HealthyGoalType.SessionGroup));

                    // Closes the selection screen by type rather than this instance.
                    await NavigationService.Close(typeof(BehaviorGoalSelectionViewModel));
                });

                return _saveCommand ?? (_saveCommand = goalExists);
            }
        }

        /// <summary>
        /// Carries the four ids copied from the selection screen's own navigation parameter.
        /// </summary>
        public class Parameters : AlbevanViewModelParameter
        {
            public Guid SessionGroupId { get; set; }
            public Guid SessionContentId { get; set; }
            public Guid ProgramId { get; set; }
            public Guid UserProgramStatusId { get; set; }
        }
    }
}
