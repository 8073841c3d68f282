/*
 * Records votes on votable week tasks through the program status data manager, which subclasses
 * reach through the protected DataManager field. MarkShouldVote flags an item as awaiting a vote.
 * MarkAsVoted flags it as voted whatever the answer.
 */
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails.VoteBehaviour
{
    public class WeekDetailsTaskVotableBehaviour : ITaskVotableBehaviour
    {
        protected readonly IProgramStatusDataManager DataManager;
        public WeekDetailsTaskVotableBehaviour(IProgramStatusDataManager dataManager)
        {
            DataManager = dataManager;
        }

        public virtual void MarkAsVoted(TaskListItemVotableViewModel task, bool? voteResult)
        {
            DataManager.UpdateActiveSessionContentId(task.Model.SessionGroupId,task.Model.SessionContentId, ActiveSessionGroupItemState.Voted);

            // Only an explicit true completes the content. A null or false answer still leaves the
            // item marked as Voted but not completed.
            if(voteResult != null && voteResult.Value)
            {
				DataManager.CompleteContent(task.Model.SessionContentId); 
            }

        }

        public virtual void MarkShouldVote(TaskListItemVotableViewModel task)
        {
            DataManager.UpdateActiveSessionContentId(task.Model.SessionGroupId,task.Model.SessionContentId, ActiveSessionGroupItemState.ShouldVote);
        }
    }
}
