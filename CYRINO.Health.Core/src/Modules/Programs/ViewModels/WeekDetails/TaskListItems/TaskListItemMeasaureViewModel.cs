/*
 * An autocomplete task item for measures. It adds nothing to TaskListItemAutocompleteViewModel.
 */
using CYRINO.Health.Core.Modules.Programs.Interfaces;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
    public class TaskListItemMeasaureViewModel : TaskListItemAutocompleteViewModel
	{
		public TaskListItemMeasaureViewModel(ISessionContentModel model) 
            : base(model) { }
	}
}
