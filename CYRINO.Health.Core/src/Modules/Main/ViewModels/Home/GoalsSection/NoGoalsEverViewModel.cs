/*
 * Sets the caption and button text for the empty state shown when no goal has ever been set.
 */
namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection
{
	using CYRINO.Health.Core.ViewModels;

	public class NoGoalsEverViewModel : BaseNoGoalViewModel
	{
		public NoGoalsEverViewModel()
		{
			Caption = "Make lasting changes\nwith goal tracking";
			ButtonText = "Set Your Goals";
		}
	}
}
