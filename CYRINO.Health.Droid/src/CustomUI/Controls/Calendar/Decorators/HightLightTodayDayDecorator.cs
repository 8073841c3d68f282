/*
 * Calendar day decorator that picks out the current local date, gives it the oval_stroke drawable
 * as background and marks it disabled.
 */
using Android.App;
using Android.Support.V4.Content.Res;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using MaterialCalendarLibrary;

namespace CYRINO.Health.Droid.CustomUI.Controls.Calendar.Decorators
{
	public class HightLightTodayDayDecorator : Java.Lang.Object, IDayViewDecorator
    {
		public bool ShouldDecorate(CalendarDay day)
		{
			var currentData = CalendarHelper.ToDateTime(day);
			return currentData.Date == System.DateTime.Today.Date;
		}

		public void Decorate(DayViewFacade day)
		{
			// The drawable is loaded from the application resources and theme on each Decorate
			// call.
			var drawable = ResourcesCompat.GetDrawable(Application.Context.Resources, Resource.Drawable.oval_stroke, Application.Context.Theme);
			day.SetBackgroundDrawable(drawable);
			day.SetDaysDisabled(true);
		}
    }
}
