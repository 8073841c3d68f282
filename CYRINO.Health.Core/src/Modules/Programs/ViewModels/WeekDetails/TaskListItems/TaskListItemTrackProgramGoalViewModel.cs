/*
 * A program-goal tracking item that updates itself from ProgramGoalMessage broadcasts. It
 * subscribes when constructed and unsubscribes in OnFinished, so OnFinished must run to end the
 * subscription.
 */
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems.Messages;
using MvvmCross.Plugins.Messenger;
using System.Linq;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
    public class TaskListItemTrackProgramGoalViewModel : TaskListItemTrackGoalViewModel
    {
        /// <summary>
        /// Holding the token in a field keeps the subscription alive, because MvvmCross
        /// subscriptions are weak by default and end when their token is collected.
        /// </summary>
        private readonly MvxSubscriptionToken _token;
        private readonly IMvxMessenger _messenger;

        public TaskListItemTrackProgramGoalViewModel(IMvxMessenger messenger, string postActionPrompt, ISessionContentModel model) 
            : base(postActionPrompt, model, messenger)
        {
            _messenger = messenger;
            _token = _messenger.Subscribe<ProgramGoalMessage>(DeliveryAction);
        }

        public override void OnFinished()
        {
            base.OnFinished();

            if (_token != null)
            {
                _messenger.Unsubscribe<ProgramGoalMessage>(_token);
            }
        }

        /// <summary>
        /// Sets the goal flag before completion so that the IsEnabled notification raised by the
        /// completion setter sees the new flag. For example, IsSpecified true, GoalText "Walk" and
        /// no histories gives the label "Walk", not completed.
        /// </summary>
        private void DeliveryAction(ProgramGoalMessage msg)
        {
            SetGoalIsSpecified = msg.IsSpecified;
            TaskName = msg.IsSpecified ? msg.GoalText : "Will appear once goal is set";
            // Any non-null first history record counts as the goal having been tracked.
            var hasHistory = msg.Histories.FirstOrDefault() != null;
            IsDailyTaskCompleted = hasHistory;
        }
    }
}
