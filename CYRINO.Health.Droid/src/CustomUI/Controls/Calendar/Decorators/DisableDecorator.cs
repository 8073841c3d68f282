/*
 * Calendar day decorator that applies to every day and marks each one disabled.
 */
using MaterialCalendarLibrary;

namespace CYRINO.Health.Droid.CustomUI.Controls.Calendar.Decorators
{
	public class DisableDecorator : Java.Lang.Object, IDayViewDecorator
    {
		public bool ShouldDecorate(CalendarDay day)
		{
			return true;
		}

		public void Decorate(DayViewFacade day)
		{
			day.SetDaysDisabled(true);
		}
    }
}
