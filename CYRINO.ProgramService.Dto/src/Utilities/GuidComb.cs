using System;

namespace CYRINO.ProgramService.Dto.Utilities
{
    /// <summary>
    /// Builds a Guid whose last six bytes carry the current UTC date and time, so SQL Server, which
    /// sorts uniqueidentifier values by those bytes first, stores new rows in roughly creation
    /// order.
    /// </summary>
    public static class GuidComb
    {
        public static Guid GenerateComb()
        {
            byte[] guidArray = Guid.NewGuid().ToByteArray();

            // Days are counted from 1900-01-01, the zero date of SQL Server datetime; only the low
            // two bytes are kept, so the day count wraps after 65536 days.
            var baseDate = new DateTime(1900, 1, 1);
            DateTime now = DateTime.UtcNow;

            // Get the days and milliseconds which will be used to build
            // the byte string
            var days = new TimeSpan(now.Ticks - baseDate.Ticks);
            // Time of day in 1/300 second ticks: noon is 43,200,000 ms / 3.333333, about
            // 12,960,001, which fits in the four bytes kept.
            TimeSpan timeOfDay = now.TimeOfDay;

            // Convert to a byte array
            // NOTE: SQL Server has a rounding issue when it comes to milliseconds,
            // so it will be rounded to the nearest 3.33 millisecond.
            // DateTime.Now.Millisecond will always have a revolving 
            // last digit of 0, 3 or 7.
            byte[] daysArray = BitConverter.GetBytes(days.Days);
            byte[] timeArray = BitConverter.GetBytes((long)(timeOfDay.TotalMilliseconds / 3.333333));

            // Reverse the bytes to match SQL Servers ordering
            Array.Reverse(daysArray);
            // BitConverter gives little-endian bytes here, so reversing puts the most significant
            // byte first and the copies below take the low-order bytes.
            Array.Reverse(timeArray);

            // Copy the bytes into the guid 
            Array.Copy(daysArray, daysArray.Length - 2, guidArray, guidArray.Length - 6, 2);
            // The first copy fills bytes 10-11 with the day and this one fills 12-15 with the
            // time, leaving the random first ten bytes untouched.
            Array.Copy(timeArray, timeArray.Length - 4, guidArray, guidArray.Length - 4, 4);

            return new Guid(guidArray);
        }
    }
}
