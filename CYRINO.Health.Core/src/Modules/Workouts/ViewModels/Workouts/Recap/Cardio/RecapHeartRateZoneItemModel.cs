/*
 * Describes one heart rate zone row in a workout recap: its number, colors, range, formatted time
 * spent and percentage, all fixed at construction.
 */
using System;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio
{
	public class RecapHeartRateZoneItemModel : MvxNotifyPropertyChanged
	{
		public XColor Color { get; private set; }
		public XColor TextColor { get; private set; }
		public int Number { get; private set; }
		public int BottomEnd { get; private set; }
		public int HighEnd { get; private set; }
		public string Range => $"{BottomEnd} - {HighEnd}";
		public string TotalTime { get; private set; }
		public string Percent { get; private set; }

		public XStyle Body1Style { get; } = new XStyle()
		{
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray7,
			Background = AppRes.ColorGuide.Transparent,
			Background_Pressed = AppRes.ColorGuide.Transparent,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Font = FontType.System_Regular,
			Size = 14f
		};

		/// <summary>
		/// Leaves every value at its default, so Range reads "0 - 0".
		/// </summary>
		public RecapHeartRateZoneItemModel()
		{
		}

		public RecapHeartRateZoneItemModel(int number, int bottomEnd, int highEnd, int totalSeconds, float percent)
		{
			Number = number;
			Color = Number.GetZoneColor();
			// Zone 2 gets its own text color, and every other zone reuses its fill color.
			TextColor = number == 2 ? AppRes.ColorGuide.Zone2Text : Color;
			BottomEnd = bottomEnd;
			HighEnd = highEnd;
			// Example: 125 seconds formats with the g pattern as 0:02:05, and 33.47 percent rounds
			// to 33.5 and prints with one decimal.
			TotalTime = new TimeSpan(TimeSpan.TicksPerSecond * totalSeconds).ToString("g");
			Percent = Math.Round(percent, 1).ToString("F1");
		}
	}
}
