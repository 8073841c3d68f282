#pragma warning disable 1591

using System;

namespace Java.Interop {
	class __TypeRegistrations {

		/// <summary>
		/// Stays null until the first lookup; each entry has the form javaName:managedName, and
		/// nested Java classes use '$' in their names.
		/// </summary>
		static  string[] package_com_dorberel_materialcalendarview_mappings;

		public static void RegisterPackages ()
		{
			// The two arrays are parallel: the prefix at index 0 is served by the converter at
			// index 0.
			TypeManager.RegisterPackages (new string[] {
				"com/dorberel/materialcalendarview",
			}, new System.Converter<string, Type> []{
				lookup_com_dorberel_materialcalendarview_package,
			});
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var managedType = TypeManager.LookupTypeMapping (mappings, javaType);
			// A Java name with no table entry gives null, and Type.GetType also returns null when
			// it cannot find the named type.
			return managedType == null ? null : Type.GetType (managedType);
		}

		static Type lookup_com_dorberel_materialcalendarview_package (string klass)
		{
			// Built on the first call and kept in the static field, so every later lookup reuses
			// the same table.
			if (package_com_dorberel_materialcalendarview_mappings == null) {
				package_com_dorberel_materialcalendarview_mappings = new string[] {
					"com/dorberel/materialcalendarview/BuildConfig:MaterialCalendarLibrary.BuildConfig",
					"com/dorberel/materialcalendarview/CalendarDay:MaterialCalendarLibrary.CalendarDay",
					"com/dorberel/materialcalendarview/CalendarMode:MaterialCalendarLibrary.CalendarMode",
					"com/dorberel/materialcalendarview/CalendarPagerAdapter:MaterialCalendarLibrary.CalendarPagerAdapter",
					"com/dorberel/materialcalendarview/CalendarPagerView:MaterialCalendarLibrary.CalendarPagerView",
					"com/dorberel/materialcalendarview/CalendarPagerView$LayoutParams:MaterialCalendarLibrary.CalendarPagerView/LayoutParams",
					"com/dorberel/materialcalendarview/CalendarUtils:MaterialCalendarLibrary.CalendarUtils",
					"com/dorberel/materialcalendarview/DayView:MaterialCalendarLibrary.DayView",
					"com/dorberel/materialcalendarview/DayViewFacade:MaterialCalendarLibrary.DayViewFacade",
					"com/dorberel/materialcalendarview/DayViewFacade$Span:MaterialCalendarLibrary.DayViewFacade/Span",
					"com/dorberel/materialcalendarview/MaterialCalendarView:MaterialCalendarLibrary.MaterialCalendarView",
					"com/dorberel/materialcalendarview/MaterialCalendarView$LayoutParams:MaterialCalendarLibrary.MaterialCalendarView/LayoutParams",
					"com/dorberel/materialcalendarview/MaterialCalendarView$SavedState:MaterialCalendarLibrary.MaterialCalendarView/SavedState",
					"com/dorberel/materialcalendarview/MaterialCalendarView$State:MaterialCalendarLibrary.MaterialCalendarView/State",
					"com/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder:MaterialCalendarLibrary.MaterialCalendarView/StateBuilder",
					"com/dorberel/materialcalendarview/WeekPagerAdapter:MaterialCalendarLibrary.WeekPagerAdapter",
					"com/dorberel/materialcalendarview/WeekPagerAdapter$Weekly:MaterialCalendarLibrary.WeekPagerAdapter/Weekly",
					"com/dorberel/materialcalendarview/WeekView:MaterialCalendarLibrary.WeekView",
				};
			}

			return Lookup (package_com_dorberel_materialcalendarview_mappings, klass);
		}
	}
}

#pragma warning restore 1591
