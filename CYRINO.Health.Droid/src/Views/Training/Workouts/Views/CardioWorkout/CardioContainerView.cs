/*
 * Lays out one colored bar per workout zone segment in a horizontal row, with fixed-width spacers
 * between bars and each bar's width proportional to its segment's duration. Assigning ViewModel
 * rebuilds the child views. Every draw pass then recomputes the widths from the currently visible
 * size. BuildViews and AdjustViews both rely on the bars following the order of the segment list.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;
using CYRINO.Health.Core.Enums;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.CardioWorkout
{
	public class CardioContainerView : LinearLayout
	{
		List<DBZoneWorkoutSegment> _viewModel;
		public List<DBZoneWorkoutSegment> ViewModel
		{
			get
			{
				return _viewModel;
			}
			set
			{
				_viewModel = value;
				// Reassigning the list is what creates the child views, so changing the list in
				// place leaves the children as they were.
				BuildViews();
			}
		}

		private readonly int _dividerWidth = 10;
		private readonly List<CardioZoneView> _zoneViews = new List<CardioZoneView>();
		private readonly List<SpaceView> _spaceViews = new List<SpaceView>();

		public CardioContainerView(Context context) : base(context)
		{
			Initialize();
		}

		public CardioContainerView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public CardioContainerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		void Initialize()
		{
			Orientation = Orientation.Horizontal;
			Background = new ColorDrawable(Color.Transparent);
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);
			AdjustViews();
		}

		void BuildViews()
		{
			// Both tracking lists and the children are cleared, so a new assignment replaces the
			// previous bars instead of adding to them.
			_zoneViews.RemoveAll(x => true);
			_spaceViews.RemoveAll(x => true);
			RemoveAllViews();

			foreach (var zoneItem in ViewModel)
			{
				var zoneView = new CardioZoneView(Context)
				{
					Color = zoneItem.TargetValue.GetZoneColor()
				};
				_zoneViews.Add(zoneView);
				AddView(zoneView);

				// A spacer goes between bars but not after the last one, so n segments give n - 1
				// spacers.
				if (zoneItem != ViewModel.Last())
				{
					var spaceView = new SpaceView(Context);
					_spaceViews.Add(spaceView);
					spaceView.LayoutParameters = new LayoutParams(_dividerWidth, -2);
					AddView(spaceView);
				}
			}
		}

		void AdjustViews()
		{
			if (ViewModel == null)
			{
				return;
			}

			Rect rect = new Rect();
			GetLocalVisibleRect(rect);
			var workoutDuration = ViewModel.Sum(i => i.DurationValue);
			var containerHeight = rect.Height();
			var containerWidth = rect.Width() - _dividerWidth * (ViewModel.Count - 1);

			for (var i = 0; i < ViewModel.Count; i++)
			{
				// Example: segments of 10, 20 and 30 with a visible width of 620 leave 620 - 10 *
				// 2 = 600 pixels, giving bars of 100, 200 and 300. Multiplying before dividing
				// keeps precision, and the integer division truncates any remainder.
				var zoneWidth = ViewModel[i].DurationValue * containerWidth / workoutDuration;
				var zoneView = _zoneViews[i];
				zoneView.Rect = new RectF(0, 0, zoneWidth, containerHeight);
				// -2 is the wrap-content height.
				zoneView.LayoutParameters = new LayoutParams(zoneWidth, -2);
			}
		}
	}
}
