/*
 * Places a floating info box and its arrow next to a selected point on the timeline, keeping both
 * inside their containers. Update reads the view sizes only on its first call and caches the
 * allowed ranges, so the views must already be laid out by then, and later size changes are not
 * picked up. The box is centred on the point horizontally and then clamped. The arrow is shifted
 * by the same amount the box was clamped, so it keeps pointing at the point.
 */
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Cardio.Timeline
{
	public class SelectedPointInfoHolderPositionUpdater
	{
		private static readonly int _infoHolderYPositionNegativeOffset = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.System.DisplayMetrics);
		private static readonly float _minPointerX = TypedValue.ApplyDimension(ComplexUnitType.Dip, 13, Resources.System.DisplayMetrics);

		private readonly View _timeline;
		private readonly View _timelineHolder;
		private readonly View _circle;
		private readonly View _infoHolder;
		private readonly View _topPointer;
		private readonly View _bottomPointer;

		private bool _minMaxPositionsCalculated;
		private float _minHolderX;
		private float _maxHolderX;
		private float _maxHolderY;

		private float _perfectPointerX;
		private float _maxPointerX;

		public SelectedPointInfoHolderPositionUpdater(View circle, View timeline, View timelineHolder, View infoHolder, View topPointer, View bottomPointer)
		{
			_timeline = timeline;
			_timelineHolder = timelineHolder;
			_circle = circle;
			_infoHolder = infoHolder;
			_topPointer = topPointer;
			_bottomPointer = bottomPointer;
		}

		public void Update(CardioTimelinePoint point)
		{
			if (!_minMaxPositionsCalculated)
				CalculateMinMaxPositions();
			UpdateHolderPosition(point);
		}

		private void CalculateMinMaxPositions()
		{
			CalculateHolderMinMaxPositions();
			CalculatePointerMinMaxPositions();
			_minMaxPositionsCalculated = true;
		}

		private void CalculateHolderMinMaxPositions()
		{
			// This is negative half the width difference between holder and timeline, so the box
			// may overhang each timeline edge by that much: a holder of 400, a timeline of 360 and
			// a box of 100 give a range of -20 to 280.
			_minHolderX = (_timelineHolder.Width - _timeline.Width) / -2f;
			float realMinHolderX = _minHolderX * -1f;
			_maxHolderX = _timeline.Width - _infoHolder.Width + realMinHolderX;

			// The largest top margin that still keeps the whole box inside the holder.
			_maxHolderY = _timelineHolder.Height - _infoHolder.Height;
		}

		private void CalculatePointerMinMaxPositions()
		{
			_perfectPointerX = _infoHolder.Width / 2 - _topPointer.Width / 2;
			_maxPointerX = _infoHolder.Width - _minPointerX - _topPointer.Width;
		}

		private void UpdateHolderPosition(CardioTimelinePoint point)
		{
			int perfectPosXInfoHolder = point.XPos - _infoHolder.Width / 2;

			float posX = Math.Min(Math.Max(_minHolderX, perfectPosXInfoHolder), _maxHolderX);
			// How far clamping moved the box away from centre: a point at X 10 with a box 100 wide
			// gives -40, clamped to -20, so the deviation is -20.
			float xDeviation = perfectPosXInfoHolder - posX;

			float posY = CalculateInfoHolderYPositionBelowCircle(point.YPos);
			// The box first goes below the circle, starting 5 dp above the circle's bottom edge.
			// If that pushes it past the holder's bottom, it is placed above the circle instead
			// and the other arrow is used.
			bool showTopPointer = posY <= _maxHolderY;
			if (!showTopPointer)
				posY = CalculateInfoHolderYPositionAboveCircle(point.YPos);

			FrameLayout.LayoutParams infoHolderParams = (FrameLayout.LayoutParams)_infoHolder.LayoutParameters;
			infoHolderParams.TopMargin = (int)posY;
			infoHolderParams.LeftMargin = (int)posX;
			_infoHolder.LayoutParameters = infoHolderParams;

			UpdatePointerPosition(showTopPointer, xDeviation);
		}

		private float CalculateInfoHolderYPositionBelowCircle(float pointYPos)
		{
			return pointYPos + _circle.Height / 2 - _infoHolderYPositionNegativeOffset;
		}

		private float CalculateInfoHolderYPositionAboveCircle(float pointYPos)
		{
			return pointYPos - _infoHolder.Height - _circle.Height / 2 + _infoHolderYPositionNegativeOffset;
		}

		private void UpdatePointerPosition(bool showTopPointer, double infoHolderXDeviation)
		{
			// The arrow sits at the centre of the box plus the box's deviation, kept at least 13
			// dp from either edge of the box.
			double posX = Math.Max(_minPointerX, Math.Min(_maxPointerX, _perfectPointerX + infoHolderXDeviation));

			RelativeLayout.LayoutParams topPointerParams = (RelativeLayout.LayoutParams)_topPointer.LayoutParameters;
			topPointerParams.LeftMargin = (int)posX;
			_topPointer.LayoutParameters = topPointerParams;

			RelativeLayout.LayoutParams bottomPointerParams = (RelativeLayout.LayoutParams)_bottomPointer.LayoutParameters;
			bottomPointerParams.LeftMargin = (int)posX;
			_bottomPointer.LayoutParameters = bottomPointerParams;

			// Invisible rather than Gone, so the hidden arrow keeps its space in the layout.
			_topPointer.Visibility = showTopPointer ? ViewStates.Visible : ViewStates.Invisible;
			_bottomPointer.Visibility = !showTopPointer ? ViewStates.Visible : ViewStates.Invisible;
		}
	}
}
