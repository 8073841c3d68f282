/*
 * Carries the view and the list of days from a range-selected callback, holding the references it
 * is given.
 */
using System;
using Java.Interop;
using System.Collections.Generic;

namespace MaterialCalendarLibrary {

	public class RangeSelectedEventArgs : EventArgs
	{
		MaterialCalendarView p0;
		IList<CalendarDay> p1;

		public RangeSelectedEventArgs (global::MaterialCalendarLibrary.MaterialCalendarView p0, IList<global::MaterialCalendarLibrary.CalendarDay> p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}
	}
}
