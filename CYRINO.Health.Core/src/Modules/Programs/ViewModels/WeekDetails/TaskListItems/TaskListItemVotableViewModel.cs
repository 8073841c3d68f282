/*
 * A task item that asks the user to confirm completion in a sliding dialog. Opening the item
 * starts its content and asks the optional VoteBehaviour to mark it for voting. The dialog's three
 * answers then go through ConfirmDialog, which updates state and publishes messenger messages.
 */
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems.Messages;
using MvvmCross.Platform.Core;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
    public class TaskListItemVotableViewModel : BaseTaskListItemViewModel
    {
        private bool _isNeedToShowCompleteDialog;
        private SlidingDialogViewModel _dialogModel;

        public IMvxMessenger Messenger { get; }

        public bool IsVoted { get; set; }
        public ITaskVotableBehaviour VoteBehaviour { get; set; }

        /// <summary>
        /// postActionPrompt is passed only to the dialog model, and the messenger is kept for the
        /// messages published on each answer.
        /// </summary>
        public TaskListItemVotableViewModel(string postActionPrompt, ISessionContentModel model, IMvxMessenger messenger)
            : base(model)
        {
            Messenger = messenger;

            // The dialog gets only a weak reference back to this item, so the dialog model does
            // not keep the item alive.
            DialogModel = new SlidingDialogViewModel(new System.WeakReference<TaskListItemVotableViewModel>(this))
            {
                PostActionPrompt = postActionPrompt
            };
        }

        public SlidingDialogViewModel DialogModel
        {
            get { return _dialogModel; }
            private set { SetProperty(ref _dialogModel, value); }
        }

        public void PerformYesAsync()
        {
            ConfirmDialog(true);
        }

        public void PerformNo()
        {
            ConfirmDialog(false);
        }

        public void PerformCancel()
        {
            ConfirmDialog(null);
        }

        /// <summary>
        /// Yes marks the task completed and publishes both messages. No marks it not completed and
        /// publishes only the any-button message. Cancel does the same as no, but VoteBehaviour
        /// receives null. The item counts as voted in every case.
        /// </summary>
        protected virtual void ConfirmDialog(bool? voteResult)
        {
            IsVoted = true;
            IsCompleteDialogVisible = false;
            VoteBehaviour?.MarkAsVoted(this, voteResult);
            IsDailyTaskCompleted = voteResult ?? false;

            // Published for every answer, before the confirmed message.
            Messenger.Publish(new Messages.SlidingDialogPressedAnyButtonMessage(this));

            if (voteResult.HasValue && voteResult.Value)
            {
                Messenger.Publish(new Messages.SlidingDialogConfirmedMessage(this));
            }
        }

        public bool IsCompleteDialogVisible
        {
            get { return _isNeedToShowCompleteDialog; }
            set { SetProperty(ref _isNeedToShowCompleteDialog, value); }
        }

        /// <summary>
        /// This does nothing once the daily task is completed. VoteBehaviour may be null, in which
        /// case the content is only started.
        /// </summary>
        public override void OnOpenTask(IProgramStatusDataManager statusManager)
        {
            if (!IsDailyTaskCompleted)
            {
                statusManager.StartContent(Model.SessionId, Model.SessionContentId);

                VoteBehaviour?.MarkShouldVote(this);
            }
        }
    }
}
