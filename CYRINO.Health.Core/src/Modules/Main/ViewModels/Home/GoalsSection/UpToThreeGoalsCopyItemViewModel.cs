/*
 * Holds fixed copy, a link label and styles for a note that limits goals to three at a time.
 * LinkCommand is left unset here for the owner to assign. The link colour changes when pressed,
 * while the copy stays gray, and neither style defines a focused colour.
 */
namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection
{
	using System.Windows.Input;

	using CYRINO.Health.Core.Resources;

	using MvvmCross.Core.ViewModels;

	public class UpToThreeGoalsCopyItemViewModel : MvxNotifyPropertyChanged
	{
		public ICommand LinkCommand { get; set; }

		public string Copy { get; set; } = "Set up to three goals at a time.";
		public string LinkName { get; set; } = "Add goal.";

		public XStyle CopyStyle { get; set; } =
			new XStyle
			{
				Font = FontType.System_Regular,
				Size = 14,
				Text = AppRes.ColorGuide.Gray5,
				Text_Pressed = AppRes.ColorGuide.Gray5,
				Text_Disabled = AppRes.ColorGuide.Gray7
			};

		public XStyle LinkStyle { get; set; } =
			new XStyle
			{
				Font = FontType.System_Regular,
				Size = 14,
				Text = AppRes.ColorGuide.GreenMid,
				Text_Pressed = AppRes.ColorGuide.GreenDark,
				Text_Disabled = AppRes.ColorGuide.Gray7
			};
	}
}
