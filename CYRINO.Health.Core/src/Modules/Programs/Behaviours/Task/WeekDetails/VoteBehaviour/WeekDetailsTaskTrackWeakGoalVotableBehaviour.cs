/*
 * Changes how votes on weekly goal tracking tasks are recorded. A yes or no answer marks the item
 * as voted and sends the answer to goal tracking on a background task. A null answer resets the
 * item's state to None. Unlike the base behaviour, it never marks content complete.
 */
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails.VoteBehaviour
{
    public class WeekDetailsTaskTrackWeakGoalVotableBehaviour : WeekDetailsTaskVotableBehaviour
    {
        public WeekDetailsTaskTrackWeakGoalVotableBehaviour(IProgramStatusDataManager dataManager) : base(dataManager)
        {
        }

        public override void MarkAsVoted(TaskListItemVotableViewModel task, bool? voteResult)
        {
            if (voteResult != null)
            {

                DataManager.UpdateActiveSessionContentId(task.Model.SessionGroupId, task.Model.SessionContentId,
                    ActiveSessionGroupItemState.Voted);
                // Task.Run is not awaited. MarkAsVoted returns before tracking finishes, and
                // exceptions from tracking are not seen here.
                System.Threading.Tasks.Task.Run(() => { DataManager.TrackUserSessionGroupGoal(task.Model.SessionId, task.Model.SessionContentId, voteResult.Value); });
            }
            else
            {
                DataManager.UpdateActiveSessionContentId(task.Model.SessionGroupId, task.Model.SessionContentId,
                    ActiveSessionGroupItemState.None);
            }
        }
    }
}
