/*
 * Turns heart-rate samples into pixel positions on a timeline view, one point per sample, and pads
 * the list so it spans from second 0 to the total duration. X grows with time across the view's
 * width, and Y is measured down from the top, so a higher BPM sits higher on the view.
 */
using Android.Content.Res;
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio;
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Cardio.Timeline
{
	public class CardioTimelinePoint
	{
		public CardioTimelinePoint()
		{

		}
		public CardioTimelinePoint(int x, int y, int bpm, int second)
		{
			XPos = x;
			YPos = y;
			BPM = bpm;
			Second = second;
		}
		public int XPos { get; set; }
		public int YPos { get; set; }
		public int BPM { get; set; }
		public int Second { get; set; }
	}

	public static class RecapPointBPMItemModelToTimelinePointConverter
	{
		public static List<CardioTimelinePoint> Convert(int totalSeconds, View timeLineView, List<CardioRecapPointBPMItemModel> points)
		{
			// Clamped to at least 1 so the per-second division never divides by zero.
			totalSeconds = System.Math.Max(totalSeconds, 1);

			float distanceForOneSecond = (float)timeLineView.Width / totalSeconds;
			float maxBPM = timeLineView.Height / Resources.System.DisplayMetrics.Density;
			// This reduces to the display density, so one BPM is one dp: at a height of 300 px and
			// density 2, 120 BPM lands at Y = 300 - 240 = 60.
			float distanceForOneBPM = timeLineView.Height / maxBPM;
			List<CardioTimelinePoint> convertedPoints = points.Select(e => new CardioTimelinePoint((int)System.Math.Round(distanceForOneSecond * e.Second), (int)System.Math.Round(timeLineView.Height - e.BeatsPerMinute * distanceForOneBPM), e.BeatsPerMinute, e.Second)).ToList();

			// An empty input becomes a single zero-BPM point at the bottom-left, which the next
			// steps then stretch to the end.
			if (!convertedPoints.Any())
				convertedPoints.Insert(0, new CardioTimelinePoint(0, timeLineView.Height, 0, 0));

			if (convertedPoints.First().Second != 0)
				convertedPoints.Insert(0, new CardioTimelinePoint(0, convertedPoints.First().YPos, convertedPoints.First().BPM, 0));

			if (convertedPoints.Last().Second != totalSeconds)
				convertedPoints.Add(new CardioTimelinePoint(timeLineView.Width, convertedPoints.Last().YPos, convertedPoints.Last().BPM, totalSeconds));

			return convertedPoints;
		}
	}
}
