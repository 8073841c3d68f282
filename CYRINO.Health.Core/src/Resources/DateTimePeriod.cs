namespace CYRINO.Health.Core.Resources.Strings
{
    /// <summary>
    /// Names of the duration units, shown after a number: "5 minutes".
    /// </summary>
    public static class DateTimePeriod
    {
        public static string Years => "years";
        public static string Weeks => "weeks";
        public static string Days => "days";
        public static string Hours => "hours";
        public static string Minutes => "minutes";
        public static string Seconds => "seconds";
    }
}
