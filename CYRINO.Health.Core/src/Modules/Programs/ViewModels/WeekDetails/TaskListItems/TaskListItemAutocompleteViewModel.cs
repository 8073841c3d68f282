/*
 * A task item that counts as done once its content is started, with no voting dialog. After the
 * daily task is completed it stays disabled and opening it does nothing.
 */
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
    public class TaskListItemAutocompleteViewModel : BaseTaskListItemViewModel
	{
		public TaskListItemAutocompleteViewModel(ISessionContentModel model) 
            : base(model) { }

		/// <summary>
		/// The item reads as disabled whenever the daily task is completed, whatever was stored in
		/// the base IsEnabled.
		/// </summary>
		public override bool IsEnabled
		{
			get
			{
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

		/// <summary>
		/// Content is started only while the task is incomplete, so reopening a finished item
		/// records nothing.
		/// </summary>
		public override void OnOpenTask(IProgramStatusDataManager statusManager)
		{
		    if (!IsDailyTaskCompleted)
		    {
                statusManager.StartContent(Model.SessionId, Model.SessionContentId);
            }
        }
    }
}
