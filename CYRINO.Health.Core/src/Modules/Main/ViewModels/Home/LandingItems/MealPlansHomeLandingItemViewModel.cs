/*
 * A landing card promoting weekly meal plans. It has fixed title, body and button texts, white
 * text styles meant to sit over an image, an outlined transparent button and a platform-specific
 * image name.
 */
using System;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.LandingItems
{
	public class MealPlansHomeLandingItemViewModel : BaseHomeHomeLandingItemViewModel
	{
		public override XStyle TitleStyle { get; } = new XStyle
		{
			Font = FontType.System_Regular,
			Size = 12,
			Text = AppRes.ColorGuide.White,
			Text_Pressed = AppRes.ColorGuide.White,
			Text_Disabled = AppRes.ColorGuide.White,
		};

		/// <summary>
		/// Starts from the secondary button style and overrides border, background and text colours
		/// per state, so the button shows as a white outline on a transparent fill.
		/// </summary>
		public override XStyle ButtonStyle { get; } = new XStyle(AppRes.StyleGuide.SecondaryButtonStyle)
		{
			Size = AppRes.PlatformValue(16, 0),
			BorderColor = AppRes.ColorGuide.White,
			BorderColor_Pressed = AppRes.ColorGuide.Gray9,
			BorderColor_Focused = AppRes.ColorGuide.Gray9,
			BorderColor_Disabled = AppRes.ColorGuide.White3,
			Background = AppRes.ColorGuide.Transparent,
			Background_Pressed = AppRes.ColorGuide.Transparent,
			Background_Focused = AppRes.ColorGuide.Transparent,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Text = AppRes.ColorGuide.White,
			Text_Pressed = AppRes.ColorGuide.Gray9,
			Text_Disabled = AppRes.ColorGuide.Gray9,
		};

		public XStyle BodyStyle { get; } = new XStyle
		{
			Font = FontType.RobotoSlab_Light,
			Size = AppRes.PlatformValue(34, 0),
			Text = AppRes.ColorGuide.White,
			Text_Pressed = AppRes.ColorGuide.White,
			Text_Disabled = AppRes.ColorGuide.White,
		};

		public MealPlansHomeLandingItemViewModel(WeakReference<ILandingPageCommandsProvider> weakReference) : base(weakReference)
		{
			this.Title = "Take the work out of dinner with";
			this.ButtonName = "Get Cooking";
			this.BodyText = "Weekly Meal Plans";
			// Android resource names must be lowercase, so "hl1Copy4" is lowercased on that
			// platform.
			this.ImageName = AppRes.Platform == PlatformType.Android ? "hl1Copy4".ToLower() : "icon_meals_plan";
		}

		public string ImageName { get; set; }

		public string BodyText { get; set; }
	}
}
