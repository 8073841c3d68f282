/*
 * Sets the caption and button text for the empty state shown after earlier goals have ended.
 */
namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection
{
	public class NoCurrentActiveGoalsViewModel : BaseNoGoalViewModel
	{
		public NoCurrentActiveGoalsViewModel()
		{
			Caption = "Your goals have ended.\nTime to set new ones!";
			ButtonText = "Start a New Goal";
		}
	}
}
