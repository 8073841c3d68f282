// Stands in for Java.Util.Calendar, Date, UUID and ArrayList: a Gregorian calendar in the host's time zone.
using System;
using System.Collections;

namespace Java.Util
{
    public enum CalendarField { Year = 1, Month = 2, DayOfMonth = 5, HourOfDay = 11, Minute = 12, Second = 13, Millisecond = 14 }

    public class Calendar : Java.Lang.Object
    {
        int year, month, day, hour, minute, second, millisecond;

        Calendar(DateTime now)
        {
            year = now.Year; month = now.Month - 1; day = now.Day;
            hour = now.Hour; minute = now.Minute; second = now.Second; millisecond = now.Millisecond;
        }

        public static Calendar Instance => new Calendar(DateTime.Now);

        public void Set(CalendarField field, int value)
        {
            switch (field)
            {
                case CalendarField.Year: year = value; break;
                case CalendarField.Month: month = value; break;
                case CalendarField.DayOfMonth: day = value; break;
                case CalendarField.HourOfDay: hour = value; break;
                case CalendarField.Minute: minute = value; break;
                case CalendarField.Second: second = value; break;
                case CalendarField.Millisecond: millisecond = value; break;
            }
        }

        public void Set(int year, int month, int day, int hour, int minute, int second)
        {
            this.year = year; this.month = month; this.day = day; this.hour = hour; this.minute = minute; this.second = second;
        }

        // Fields out of range roll over into the next larger one, as Java's lenient calendar does.
        DateTime Local => new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Local).AddMonths(month).AddDays(day - 1)
            .AddHours(hour).AddMinutes(minute).AddSeconds(second).AddMilliseconds(millisecond);

        public long TimeInMillis
        {
            get => new DateTimeOffset(Local).ToUnixTimeMilliseconds();
            set => Time = new Date(value);
        }

        public Date Time
        {
            get => new Date(TimeInMillis);
            set
            {
                var c = new Calendar(DateTimeOffset.FromUnixTimeMilliseconds(value.Time).LocalDateTime);
                year = c.year; month = c.month; day = c.day; hour = c.hour; minute = c.minute; second = c.second; millisecond = c.millisecond;
            }
        }
    }

    public class Date : Java.Lang.Object
    {
        public Date() : this(DateTimeOffset.Now.ToUnixTimeMilliseconds()) { }
        public Date(long time) { Time = time; }
        public long Time { get; set; }
    }

    public sealed class UUID : Java.Lang.Object, IComparable<UUID>
    {
        /// <summary>
        /// Orders by Guid.CompareTo, which compares unsigned fields, so the order can differ from
        /// Java, which compares the two 64-bit halves as signed numbers.
        /// </summary>
        public int CompareTo(UUID other) => value.CompareTo(other.value);
        readonly Guid value;
        UUID(Guid value) { this.value = value; }
        /// <summary>
        /// A malformed string throws FormatException here, unlike Java's IllegalArgumentException,
        /// and Guid.Parse also accepts forms that Java rejects, such as braces.
        /// </summary>
        public static UUID FromString(string name) => new UUID(Guid.Parse(name));
        public override string ToString() => value.ToString();
        public override bool Equals(object obj) => obj is UUID u && u.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public class ArrayList : Java.Lang.Object
    {
        public ArrayList(ICollection items) { Items = new System.Collections.ArrayList(items); }
        public System.Collections.ArrayList Items { get; }
    }
}
