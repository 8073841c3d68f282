/*
 * Week-mode, single-selection calendar view that reports picked dates as a DateTime event and,
 * once a DateSelected command is set, forwards them to that command. A click goes from
 * OnDateClicked through the SelectedDate setter to DateSelectedEvent, then to OnDateSelectedEvent
 * and ExecuteCommandOnDateSelected. Setting AvailableDates rebuilds the day decorators: all days
 * start disabled, listed days are re-enabled and today is outlined. MinDate and MaxDate bound the
 * calendar through its state builder, and SetupDefault runs from the constructor to set layout,
 * formatting and the initial decorators.
 */
using Android.Content;
using Android.Runtime;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Controls.Calendar.Decorators;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using MaterialCalendarLibrary;
using MvvmCross.Core;
using MvvmCross.Platform.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Dorberel.Materialcalendarview.Format;
using System.Windows.Input;
using Android.Util;

namespace CYRINO.Health.Droid.CustomUI.Controls.Calendar
{
	[Register("common.MaterialCalendarViewX")]
	public class MaterialCalendarViewX : MaterialCalendarLibrary.MaterialCalendarView
	{
		const int SingleSelectionMode = 1;
		const int ShowAllOtherDates = 7;

		/// <summary>
		/// Raised by the SelectedDate setter with the converted date. OnDateSelectedEvent is
		/// subscribed to it at most once, guarded by _dateSelectedOverloaded.
		/// </summary>
		public event EventHandler<MvxValueEventArgs<DateTime>> DateSelectedEvent;
		ICommand _dateSelected;
		bool _dateSelectedOverloaded;
		/// <summary>
		/// Read by SetupDefault during construction, so it must return entries for all seven days
		/// by then; a missing key throws.
		/// </summary>
		protected virtual Dictionary<DayOfWeek, string> WeekTitles { get; set; }
		List<DateTime> _availableDates;

		public MaterialCalendarViewX(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init();
		}

		void Init()
		{
			SetupDefault();
		}

		/// <summary>
		/// Null is ignored. The event fires on every non-null set, even with no available dates.
		/// The library selection changes only when AvailableDates has entries, while CurrentDate
		/// always moves to the value.
		/// </summary>
		public override CalendarDay SelectedDate
		{
			get => base.SelectedDate;
			set
			{
				if (value == null)
				{
					return;
				}

				DateSelectedEvent.Raise(this, CalendarHelper.ToDateTime(value));

				if (AvailableDates != null && AvailableDates.Any())
				{
					base.SelectedDate = value;
				}

				base.CurrentDate = value;
			}
		}

		public DateTime MinDate
		{
			set
			{
				// The default DateTime means no bound was given, so the existing minimum stays.
				if(value == default(DateTime))
				{
					return;
				}

				var gregorianMinDate = CalendarHelper.ToGregorianDate(value);
				InvokeState()
					.Edit()
					.SetMinimumDate(gregorianMinDate)
					.Commit();
			}
		}

		public DateTime MaxDate
		{
			set
			{
				if (value == default(DateTime))
				{
					return;
				}

				var gregorianMaxDate = CalendarHelper.ToGregorianDate(value);
				InvokeState()
					.Edit()
					.SetMaximumDate(gregorianMaxDate)
					.Commit();
			}
		}

		public List<DateTime> AvailableDates
		{
			get => _availableDates;
			set
			{
				if (value == null)
				{
					return;
				}

				// Copied so later changes to the caller's list do not affect the stored dates or
				// the decorator.
				var availableDates = value.ToList();
				// Decorators are rebuilt only on a real change. The blanket DisableDecorator goes
				// first and the AvailableDaysDecorator last, so listed days end up enabled, and
				// today's highlight is kept.
				if (IsDatesChanged(availableDates))
				{
					RemoveDecorators();
					AddDecorators(new DisableDecorator(), 
								  new HightLightTodayDayDecorator(), 
								  new AvailableDaysDecorator(availableDates));
				}

				_availableDates = availableDates;
			}
		}

		/// <summary>
		/// True on the first set. SequenceEqual is order-sensitive, so the same two dates given as
		/// [B, A] after [A, B] count as a change and rebuild the decorators.
		/// </summary>
		bool IsDatesChanged(IEnumerable<DateTime> dates)
		{
			if (_availableDates == null)
			{
				return true;
			}

			return !dates.SequenceEqual(_availableDates);
		}

		protected override void OnDateClicked(CalendarDay date, bool selected)
		{
			base.OnDateClicked(date, selected);
			// Routing the click through the SelectedDate setter raises DateSelectedEvent and so
			// reaches the command.
			SelectedDate = date;
		}

		public ICommand DateSelected
		{
			get => _dateSelected;
			// Assigning null keeps the existing subscription; the handler then finds no command
			// and does nothing.
			set
			{
				_dateSelected = value;
				if (_dateSelected != null)
				{
					EnsureItemPageSelectedOverloaded();
				}
			}
		}

		void EnsureItemPageSelectedOverloaded()
		{
			if (_dateSelectedOverloaded)
			{
				return;
			}

			_dateSelectedOverloaded = true;

			DateSelectedEvent += OnDateSelectedEvent;
		}

		void OnDateSelectedEvent(object sender, MvxValueEventArgs<DateTime> mvxValueEventArgs)
		{
			ExecuteCommandOnDateSelected(DateSelected, mvxValueEventArgs.Value);
		}

		/// <summary>
		/// Skips a null command, the default DateTime, and any date the command's CanExecute
		/// rejects.
		/// </summary>
		protected virtual void ExecuteCommandOnDateSelected(ICommand command, DateTime date)
		{
			if (command == null)
			{
				return;
			}

			if(date == default(DateTime))
			{
				return;
			}

			if (!command.CanExecute(date))
			{
				return;
			}

			command.Execute(date);
		}

		protected virtual void SetupDefault()
		{
			SelectionMode = SingleSelectionMode;

			InvokeState()
				.Edit()
				.SetCalendarDisplayMode(CalendarMode.Weeks)
				.SetFirstDayOfWeek((int)DayOfWeek.Monday)
				.Commit();			

			TopbarVisible = false;
			ShowOtherDates = ShowAllOtherDates;

			SetTileHeightDp(31);

			// Labels are passed in Sunday-to-Saturday order, each formatted with the Museo300
			// font.
			SetWeekDayFormatter(new ArrayWeekDayFormatter(new Java.Lang.ICharSequence[] {
				TypefaceHelper.GetTextFormated(WeekTitles[DayOfWeek.Sunday], FontType.Museo300),
				TypefaceHelper.GetTextFormated(WeekTitles[DayOfWeek.Monday], FontType.Museo300),
				TypefaceHelper.GetTextFormated(WeekTitles[DayOfWeek.Tuesday], FontType.Museo300),
				TypefaceHelper.GetTextFormated(WeekTitles[DayOfWeek.Wednesday], FontType.Museo300),
				TypefaceHelper.GetTextFormated(WeekTitles[DayOfWeek.Thursday], FontType.Museo300),
				TypefaceHelper.GetTextFormated(WeekTitles[DayOfWeek.Friday], FontType.Museo300),
				TypefaceHelper.GetTextFormated(WeekTitles[DayOfWeek.Saturday], FontType.Museo300) }));

			SetDateTextAppearance(Resource.Style.CalendarDayAppearanceStyle);
			SetWeekDayTextAppearance(Resource.Style.CalendarWeekDayAppearanceStyle);
			SelectionColor = (int)Android.Graphics.Color.Rgb(83, 131, 27);
			// The initial decorators disable every day and outline today; setting AvailableDates
			// later replaces them.
			AddDecorators(new DisableDecorator(), new HightLightTodayDayDecorator());
		}

		/// <summary>
		/// Removes the command subscription and drops the command before the native view is
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			DateSelectedEvent -= OnDateSelectedEvent;
			DateSelected = null;
			base.Dispose(disposing);
		}
	}
}
