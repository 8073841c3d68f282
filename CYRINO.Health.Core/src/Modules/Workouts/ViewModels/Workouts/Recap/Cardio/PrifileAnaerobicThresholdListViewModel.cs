/*
 * Supplies a label text that defaults to the localized anaerobic threshold string, plus a fixed
 * white 12-point style with 15-point line height for it.
 */
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio
{
	public class PrifileAnaerobicThresholdListViewModel : MvxNotifyPropertyChanged
	{
		public string Text { get; set; } = AppRes.Strings.AnaerobicThreshold;

		public XStyle AnaerobicThresholdLabelStyle { get; } = new XStyle()
		{
			Font = FontType.RobotoSlab_Light,
			Size = 12f,
			LineHeight = 15f,
			Text = AppRes.ColorGuide.White,
			Text_Pressed = AppRes.ColorGuide.White,
			Text_Focused = AppRes.ColorGuide.White,
		};
	}
}
