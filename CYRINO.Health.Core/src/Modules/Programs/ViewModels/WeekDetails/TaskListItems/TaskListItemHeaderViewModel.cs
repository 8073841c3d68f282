/*
 * A non-task list row that shows a session name as a header. The font, size and gray colours are
 * fixed, and the divider colour is taken from the app colour guide.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
	public class TaskListItemHeaderViewModel : BaseListItemElementViewModel
	{
		public string SessionName { get; }

	    /// <summary>
	    /// The property initializer runs for each instance, so each header gets its own XStyle
	    /// object.
	    /// </summary>
	    public XStyle HeaderStyle { get; } = new XStyle
	    {
	        Font = FontType.RobotoSlab_Light,
	        Size = 12,
	        Text = AppRes.ColorGuide.Gray5,
	        Text_Pressed = AppRes.ColorGuide.Gray5,
	        Text_Disabled = AppRes.ColorGuide.Gray5
	    };

		/// <summary>
		/// Leaves SessionName null and Position at its default.
		/// </summary>
		public TaskListItemHeaderViewModel()
		{
		}

		/// <summary>
		/// Passes -1 as the position when the caller does not give one.
		/// </summary>
		public TaskListItemHeaderViewModel(string sessionName) : this(sessionName, -1)
		{
		}

		public TaskListItemHeaderViewModel(string sessionName, int position)
		{
			Position = position;
			SessionName = sessionName;
		}

		public XColor DividerColor => AppRes.ColorGuide.Gray10;
    }
}
