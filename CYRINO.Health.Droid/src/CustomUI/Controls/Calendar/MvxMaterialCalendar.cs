/*
 * Wraps MaterialCalendarViewX in an MvvmCross frame control inflated from base_material_calendar.
 * Bindable properties set on the wrapper reach the inner calendar through a private
 * MaterialCalendarDataContext, which serves as the DataContext of the inflated layout. Each
 * wrapper setter converts or adjusts its value and stores it on that context, whose change
 * notifications drive the layout. After binding, DelayInit locates the inner calendar and fills
 * the month and year title. Month changes, reported while the control is attached, and MinDate
 * changes keep that title current.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using MaterialCalendarLibrary;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace CYRINO.Health.Droid.CustomUI.Controls.Calendar
{
	[Register("common.MvxMaterialCalendar")]
	public class MvxMaterialCalendar : MvxFrameControl, IOnMonthChangedListener
	{
		MaterialCalendarDataContext _dataContext;
		DateTime _dateToSelect;
		DateTime _minDate;
		
		public MaterialCalendarViewX MaterialCalendar { get; private set; }

		public MvxMaterialCalendar(Context context, IAttributeSet attrs) : base(Resource.Layout.base_material_calendar,
			context, attrs)
		{
			Init();
		}

		private void Init()
		{
			// The private context must exist before any wrapper setter runs, since each setter
			// writes into it. DelayInit runs only once MvvmCross binding is ready.
			DoBinding();
			this.DelayBind(DelayInit);
		}

		private void DoBinding()
		{
			PrivateDataContext = new MaterialCalendarDataContext();
		}

		protected MaterialCalendarDataContext PrivateDataContext
		{
			get
			{
				// Falls back to DataContext when no context is cached; the cast yields null if
				// DataContext is some other type.
				_dataContext = _dataContext ?? DataContext as MaterialCalendarDataContext;
				return _dataContext;
			}
			set
			{
				_dataContext = value;
				DataContext = _dataContext;
			}
		}

		void DelayInit()
		{
			// Until this runs MaterialCalendar is null, which is why the attach and detach
			// handlers use null-conditional calls.
			MaterialCalendar = Content.FindViewById<MaterialCalendarViewX>(Resource.Id.materialCalendar);

			// "MMMM" gives the full month name and "yyyy" the four-digit year, both formatted with
			// the current culture.
			UpdateTopBar(CalendarHelper.ToDateTime(MaterialCalendar.CurrentDate).ToString("MMMM"),
						 CalendarHelper.ToDateTime(MaterialCalendar.CurrentDate).ToString("yyyy"));
		}

		protected override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();

			MaterialCalendar?.SetOnMonthChangedListener(this);
		}

		protected override void OnDetachedFromWindow()
		{
			base.OnDetachedFromWindow();

			// Clearing the listener on detach stops month changes from reaching this control while
			// it is off the window.
			MaterialCalendar?.SetOnMonthChangedListener(null);
		}

		public DateTime DateToSelect
		{
			get => _dateToSelect;
			set
			{
				_dateToSelect = value;
				// DateTime.MinValue means no date, so the context keeps its previous selection.
				if (PrivateDataContext != null
					&& _dateToSelect != DateTime.MinValue)
				{
					PrivateDataContext.DateToSelect = CalendarHelper.ToGregorianDate(_dateToSelect);
				}
			}
		}

		public ICommand DateSelected
		{
			get => PrivateDataContext.DateSelected;
			set
			{
				if ( PrivateDataContext != null)
				{
					PrivateDataContext.DateSelected = value;
				}
			}
		}

		public List<DateTime> AvailableDates
		{
			set
			{
				if (PrivateDataContext != null)
				{
					PrivateDataContext.AvailableDates = value;
				}
			}
		}

		public DateTime MinDate
		{
			get => _minDate;
			set
			{
				if (PrivateDataContext != null)
				{
					// The bound value is replaced by the date that CalendarHelper.GetDayOfWeekDate
					// derives for Sunday; that adjusted date is what the context and the getter
					// hold.
					var minDayOfWeekDate = CalendarHelper.GetDayOfWeekDate(value, DayOfWeek.Sunday);
					PrivateDataContext.MinDate = minDayOfWeekDate;

					// The title is refreshed only when an earlier minimum exists and differs. The
					// first assignment leaves the title to DelayInit and the month listener.
					if (_minDate != default(DateTime) 
						&& !_minDate.Equals(minDayOfWeekDate))
					{
						UpdateTopBar(minDayOfWeekDate.ToString("MMMM"), minDayOfWeekDate.ToString("yyyy"));
					}

					_minDate = minDayOfWeekDate;
				}
			}
		}

		public DateTime MaxDate
		{
			set
			{
				if (PrivateDataContext != null)
				{
					PrivateDataContext.MaxDate = value;
				}
			}
		}

		public void OnMonthChanged(MaterialCalendarView calendar, CalendarDay calendarDay)
		{
			// The calendarDay argument is not used; the title follows the calendar's CurrentDate.
			UpdateTopBar(CalendarHelper.ToDateTime(calendar.CurrentDate).ToString("MMMM"),
						 CalendarHelper.ToDateTime(calendar.CurrentDate).ToString("yyyy"));
		}

		private void UpdateTopBar(string month, string year)
		{
			if (PrivateDataContext != null)
			{
				PrivateDataContext.Month = month;
				PrivateDataContext.Year = year;
			}
		}

		/// <summary>
		/// Bindable state for the inflated layout: selected day, title text and styles, date
		/// bounds, available dates and the date command.
		/// </summary>
		public class MaterialCalendarDataContext : MvxNotifyPropertyChanged
		{
			private CalendarDay _dateToSelect;
			private string _month;
			private string _year;
			private DateTime _minDate;
			private DateTime _maxDate;
			private List<DateTime> _availableDates;

			public CalendarDay DateToSelect
			{
				get => _dateToSelect;
				set
				{
					// Notifies on every assignment, even of an equal value. The SetProperty-backed
					// properties below notify only when the value changes.
					_dateToSelect = value;
					RaisePropertyChanged("DateToSelect");
				}
			}

			public string Month
			{
				get => _month;
				set => SetProperty(ref _month, value);
			}

			public string Year
			{
				get => _year;
				set => SetProperty(ref _year, value);
			}

			public DateTime MinDate
			{
				get => _minDate;
				set => SetProperty(ref _minDate, value);
			}

			public DateTime MaxDate
			{
				get => _maxDate;
				set => SetProperty(ref _maxDate, value);
			}

			/// <summary>
			/// Only a new list instance raises a notification, since an identical reference
			/// compares equal.
			/// </summary>
			public List<DateTime> AvailableDates
			{
				get => _availableDates;
				set => SetProperty(ref _availableDates, value);
			}

			/// <summary>
			/// No change notification, so a binding sees only the value present when it reads it.
			/// </summary>
			public ICommand DateSelected { get; set; }

			/// <summary>
			/// Month title style: Museo700 at size 34, with Gray5 text in every state.
			/// </summary>
			public XStyle MonthStyle { get; set; } = new XStyle
			{
				Font = FontType.Museo700,
				Size = 34f,
				Text = AppRes.ColorGuide.Gray5,
				Text_Focused = AppRes.ColorGuide.Gray5,
				Text_Pressed = AppRes.ColorGuide.Gray5,
				Text_Disabled = AppRes.ColorGuide.Gray5,
				LetterSpacing = 0.26f,
			};

			public XStyle YearStyle { get; set; } = new XStyle
			{
				Font = FontType.Museo300,
				Size = 12f,
				Text = AppRes.ColorGuide.Gray5,
				Text_Focused = AppRes.ColorGuide.Gray5,
				Text_Pressed = AppRes.ColorGuide.Gray5,
				Text_Disabled = AppRes.ColorGuide.Gray5,
				LetterSpacing = 0.2f,
			};
		}
	}
}
