/*
 * The base for votable goal-tracking items. An item can be used only after a goal has been
 * specified, and any definite vote marks it done. Subclasses set SetGoalIsSpecified and TaskName.
 * The completion setter refreshes IsEnabled because enablement depends on it.
 */
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using MvvmCross.Platform.Core;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
    public abstract class TaskListItemTrackGoalViewModel : TaskListItemVotableViewModel
    {
        /// <summary>
        /// Set by subclasses from goal data. It is one of the three conditions checked by
        /// IsEnabled.
        /// </summary>
        protected bool SetGoalIsSpecified;

        protected TaskListItemTrackGoalViewModel(string postActionPrompt, ISessionContentModel model, IMvxMessenger messenger)
            : base(postActionPrompt, model, messenger)
        {
        }

        /// <summary>
        /// This overrides the base rule: yes and no both count as completed, and only cancel (null)
        /// leaves the task open. Completion is set before the vote behaviour is notified, and the
        /// confirmed message goes out for either yes or no.
        /// </summary>
        protected override void ConfirmDialog(bool? voteResult)
        {
            IsVoted = true;
            IsCompleteDialogVisible = false;
            IsDailyTaskCompleted = voteResult.HasValue;

            VoteBehaviour?.MarkAsVoted(this, voteResult);

            Messenger.Publish(new Messages.SlidingDialogPressedAnyButtonMessage(this));

            if (voteResult.HasValue)
            {
                Messenger.Publish(new Messages.SlidingDialogConfirmedMessage(this));
            }
        }

        public override bool IsDailyTaskCompleted
        {
            get { return base.IsDailyTaskCompleted; }
            set
            {
                base.IsDailyTaskCompleted = value;
                RaisePropertyChanged(() => this.IsEnabled);
            }
        }

        public override bool IsEnabled
        {
            // All three conditions must hold. For example, base enabled, not completed and no goal
            // specified gives false.
            get { return base.IsEnabled && !IsDailyTaskCompleted && SetGoalIsSpecified; }
            set { base.IsEnabled = value; }
        }
    }
}
