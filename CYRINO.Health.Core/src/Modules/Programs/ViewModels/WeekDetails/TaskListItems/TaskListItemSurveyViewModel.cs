/*
 * A survey task item that uses the autocomplete behaviour unchanged.
 */
using CYRINO.Health.Core.Modules.Programs.Interfaces;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
    public class TaskListItemSurveyViewModel : TaskListItemAutocompleteViewModel
	{
		public TaskListItemSurveyViewModel(ISessionContentModel model) : 
            base(model)
		{
		}
	}
}
