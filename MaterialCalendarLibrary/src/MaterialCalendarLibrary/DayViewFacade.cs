/*
 * Records what a decorator sets for one day, a disabled flag and a background drawable; each
 * setter only stores its argument, and the properties change only through these setters.
 */
using Android.Runtime;

namespace MaterialCalendarLibrary {

	/// <summary>
	/// What decorators set on a day: whether it is disabled and its background.
	/// </summary>
	[Register ("com/dorberel/materialcalendarview/DayViewFacade", DoNotGenerateAcw=true)]
	public class DayViewFacade : global::Java.Lang.Object {

		public bool DaysDisabled { get; private set; }
		public global::Android.Graphics.Drawables.Drawable BackgroundDrawable { get; private set; }

		/// <summary>
		/// The JNI signature (Z)V means one boolean argument and a void return, and it must match
		/// the Java method.
		/// </summary>
		[Register ("setDaysDisabled", "(Z)V", "")]
		public virtual void SetDaysDisabled (bool daysDisabled)
		{
			DaysDisabled = daysDisabled;
		}

		[Register ("setBackgroundDrawable", "(Landroid/graphics/drawable/Drawable;)V", "")]
		public virtual void SetBackgroundDrawable (global::Android.Graphics.Drawables.Drawable drawable)
		{
			// A null drawable is stored as given, with no check.
			BackgroundDrawable = drawable;
		}
	}
}
