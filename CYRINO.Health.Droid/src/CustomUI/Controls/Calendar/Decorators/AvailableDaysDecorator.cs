/*
 * Calendar day decorator that re-enables the days whose date appears in a given list.
 */
using System;
using System.Collections.Generic;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using MaterialCalendarLibrary;

namespace CYRINO.Health.Droid.CustomUI.Controls.Calendar.Decorators
{
	public class AvailableDaysDecorator : Java.Lang.Object, IDayViewDecorator
	{
		readonly List<DateTime> _availableDates;

		public AvailableDaysDecorator(List<DateTime> availableDates)
		{
			_availableDates = availableDates;
		}

		public bool ShouldDecorate(CalendarDay day)
		{
			// The day is reduced to its date but list entries are compared as stored, so only
			// entries at midnight can match; a null list decorates nothing.
			return _availableDates?.Contains(CalendarHelper.ToDateTime(day).Date) == true;
		}

		public void Decorate(DayViewFacade day)
		{
			day.SetDaysDisabled(false);
		}
	}
}
