/*
 * A training-run item that starts its content on open, like other autocomplete items. It stays
 * disabled once completed and announces an IsEnabled change whenever completion changes.
 */
using CYRINO.Health.Core.Modules.Programs.Interfaces;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
    public class TaskListItemTrainingRunViewModel : TaskListItemAutocompleteViewModel
	{
		public TaskListItemTrainingRunViewModel(ISessionContentModel model) : 
            base(model) { }

		public override bool IsDailyTaskCompleted
		{
			get
			{
				return base.IsDailyTaskCompleted;
			}
			set
			{
				base.IsDailyTaskCompleted = value;
                // IsEnabled is derived from completion, so bindings to it are notified here as
                // well.
                RaisePropertyChanged(() => this.IsEnabled);
			}
		}

		public override bool IsEnabled
		{
			get
			{
				// Completion overrides any stored enabled value.
				if (IsDailyTaskCompleted)
					return false;

				return base.IsEnabled;
			}

			set
			{
				base.IsEnabled = value;
                RaisePropertyChanged(() => this.IsEnabled);
			}
		}
    }
}
