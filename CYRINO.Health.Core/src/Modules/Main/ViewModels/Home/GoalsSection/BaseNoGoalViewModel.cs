/*
 * Holds a goals-section card with a caption, one button label and one command, all set by whoever
 * creates it, plus fixed caption styling and the app's primary button style.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection
{
	using Resources;

	public class BaseNoGoalViewModel : MvxViewModel, IGoalSectionViewModel
	{
		public string Caption { get; set; }

		public string ButtonText { get; set; }

		public ICommand ButtonCommand { get; set; }

		public XStyle CaptionStyle { get; } = new XStyle
		{
			Size = AppRes.PlatformValue(21, 0),
			Font = FontType.RobotoSlab_Regular,
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray4,
			Text_Focused = AppRes.ColorGuide.Gray4,
		};

		public XStyle ButtonStyle { get; } = new XStyle(AppRes.StyleGuide.PrimaryButtonStyle);
	}
}
