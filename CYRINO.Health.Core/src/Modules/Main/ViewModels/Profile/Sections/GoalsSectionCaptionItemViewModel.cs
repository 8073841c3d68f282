/*
 * Caption row that heads the active goals in the profile list; it passes "Current Goals" to the
 * base caption and adds an icon, a title and their styles.
 */
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections
{
	public class GoalsSectionCaptionItemViewModel : SectionCaptionItemViewModel
	{
		/// <summary>
		/// The icon resource name differs between Android and other platforms.
		/// </summary>
		public string IconName { get; set; } = AppRes.Platform == PlatformType.Android ?
			"ic_profile_completed_badge" : "icon_profile_badge";

		public string Title { get; set; } = "Your Goals";

		public XStyle TitleStyle { get; set; } = new XStyle()
		{
			Font = FontType.RobotoSlab_Regular,
			Size = 21,
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4
		};

		public GoalsSectionCaptionItemViewModel() : base("Current Goals") { }

		/// <summary>
		/// A new style object is built on each read, so changes made to a returned style are not
		/// kept.
		/// </summary>
		public override XStyle TextStyle
		{
			get
			{
				return new XStyle()
				{
					Font = FontType.System_Regular,
					Size = 12,
					Text = AppRes.ColorGuide.Gray5,
					Text_Pressed = AppRes.ColorGuide.Gray5,
					Text_Disabled = AppRes.ColorGuide.Gray5,
					Background = AppRes.ColorGuide.Gray12,
					Background_Pressed = AppRes.ColorGuide.Gray12,
					Background_Disabled = AppRes.ColorGuide.Gray12,
				};
			}
		}
	}
}
