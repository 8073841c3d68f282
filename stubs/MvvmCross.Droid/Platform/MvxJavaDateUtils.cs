// Stands in for MvvmCross.Platform.Droid.Platform.MvxJavaDateUtils: a date from the values a Java
// date picker gives (months counted from 0).
using System;

namespace MvvmCross.Platform.Droid.Platform
{
    public static class MvxJavaDateUtils
    {
        public static DateTime DateTimeFromJava(int year, int monthOfYear, int dayOfMonth)
        {
            return new DateTime(year, monthOfYear + 1, dayOfMonth);
        }
    }
}
