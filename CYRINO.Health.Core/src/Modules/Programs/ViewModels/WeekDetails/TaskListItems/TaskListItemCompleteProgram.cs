/*
 * A task list item whose open action is deliberately empty, so selecting it never calls the status
 * manager.
 */
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
    public class TaskListItemCompleteProgram : BaseTaskListItemViewModel
	{
		public TaskListItemCompleteProgram(ISessionContentModel model) : 
            base(model)
        {
		}

		public override void OnOpenTask(IProgramStatusDataManager statusManager)
		{
			// DOING NOTHING HERE
        }
	}
}
