/*
 * Marks a votable task as voted with a nullable result, or as still needing a vote.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task
{
    public interface ITaskVotableBehaviour
    {
        void MarkAsVoted(TaskListItemVotableViewModel task, bool? voteResult);
        void MarkShouldVote(TaskListItemVotableViewModel task);
    }
}
