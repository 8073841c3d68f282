/*
 * Lists the behavior goals a user can pick for one session group and records the choice.
 * Initialize resolves the program status manager from the navigation parameter, turns the group's
 * goal sets into item view models and appends a custom-goal entry. SelectCommand then branches on
 * the tapped item. A predefined goal is confirmed, saved and announced through the messenger, and
 * the screen closes. The custom entry opens CreateBehaviorGoalViewModel with the same ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Messages;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Behaviour
{
    public class BehaviorGoalSelectionViewModel : AlbevanViewModel<DailyTaskNavigationParameter>
    {
        readonly IProgramsManager _manager;
        readonly IMvxMessenger _messenger;
        /// <summary>
        /// Set in Initialize and used by SelectCommand, so selection works only after
        /// initialization.
        /// </summary>
        protected IProgramStatusDataManager ProgramStatusDataManager { get; private set; }

        public BehaviorGoalSelectionViewModel(IProgramsManager manager, IMvxMessenger messenger)
	    {
	        _manager = manager;
	        _messenger = messenger;
	        DisplayTitle = @"This Week's Behavior Goal";
	        AnalyticsTitle = "This Week's Goal";
	    }

        public override Task Initialize()
        {
            var userProgramsDataManager = _manager.GetUserProgramsManager(MembershipService.CurrentMember.PartyId);
            ProgramStatusDataManager = userProgramsDataManager.GetProgramStatusDataManager(Parameter.UserProgramStatusId, Parameter.ProgramId);

            // The parameter's session group id must match a group in the program; otherwise Find
            // returns null and the chained call cannot proceed.
            var items = ProgramStatusDataManager.GetStatusDetails().Program.SessionGroups
                .Find(sg => sg.SessionGroupId == Parameter.SessionGroupId)
                .SessionGroupGoalSets.Select(x => new BehaviorGoalItemViewModel(x))
                .Cast<MvxNotifyPropertyChanged>()
                .ToList();

            // Added after the predefined goals, so the custom option is always the last item.
            items.Add(new BehaviorCustomGoalItemViewModel());
            Items = items;

            return base.Initialize();
	    }

        /// <summary>
        /// Typed as the common base so one list can hold both item kinds; the setter raises change
        /// notification for the bound view.
        /// </summary>
        List<MvxNotifyPropertyChanged> _items = new List<MvxNotifyPropertyChanged>(); 
        public List<MvxNotifyPropertyChanged> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value); }
        }

        ICommand _selectCommand;
        public ICommand SelectCommand
        {
            get
            {
                // Created once and cached, so every get returns the same command.
                return _selectCommand ?? (_selectCommand = new AlbevanAsyncCommand<MvxNotifyPropertyChanged>(async item =>
                {
                    switch (item)
                    {
                        case BehaviorGoalItemViewModel goal:
                            $"Set Behavior Goal {goal.TaskName}".TrackAction(AnalyticsTitle);

                            var result = await AlertDialogService.ShowConfirmationDialog(
                                "Do you want to set this as your goal for the week?",
                                "Choose wisely! Once set, this behavior goal cannot be changed until the following week.",
                                "Set Goal", "Cancel");
                            // Cancelling saves nothing and leaves the screen open.
                            if (!result)
                                return;

                            // Saving comes before the message and the close, so the goal is stored
                            // before listeners hear of it and the screen goes away.
                            ProgramStatusDataManager.AddUserSessionGroupGoal(Parameter.SessionGroupId, goal.TaskName, goal.GoalSetId, Parameter.SessionContentId);

                            _messenger.Publish(new GoalCreatedMessage(this, goal.TaskName, HealthyGoalType.SessionGroup));

                            await NavigationService.Close(this);
                            break;
                        case BehaviorCustomGoalItemViewModel custom:
                            "Set custom Behavior Goal".TrackAction(AnalyticsTitle);
                            var param = new CreateBehaviorGoalViewModel.Parameters
                            {
                                SessionGroupId = Parameter.SessionGroupId,
                                SessionContentId = Parameter.SessionContentId,
                                ProgramId = Parameter.ProgramId,
                                UserProgramStatusId = Parameter.UserProgramStatusId
                            };
                            // No goal is saved here; the creation screen stores the custom goal
                            // and closes this screen by type.
                            await NavigationService.Navigate<CreateBehaviorGoalViewModel, CreateBehaviorGoalViewModel.Parameters>(param);
                            break;
                        // Any other item type is ignored.
                        default:
                            break;
                    }
                }));
            }
        }
	}
}
