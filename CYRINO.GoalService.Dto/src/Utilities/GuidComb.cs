/*
 * Builds a GUID whose first ten bytes stay random and whose last six come from the current UTC day
 * count and time of day.
 */
using System;
using System.Linq;
using System.Text;

namespace CYRINO.GoalService.Dto.Utilities
{
    public static class GuidComb
    {
        public static Guid GenerateComb()
        {
            var destinationArray = Guid.NewGuid().ToByteArray();
            var time = new DateTime(1900, 1, 1);
            var now = DateTime.UtcNow;
            var span = new TimeSpan(now.Ticks - time.Ticks);
            var timeOfDay = now.TimeOfDay;
            var bytes1 = BitConverter.GetBytes(span.Days);
            // Time of day in units of about 3.33 ms; at noon, 43,200,000 ms divided by 3.333333
            // truncates to 12,960,001.
            var bytes2 = BitConverter.GetBytes((long)(timeOfDay.TotalMilliseconds / 3.333333));
            Array.Reverse(bytes1);
            Array.Reverse(bytes2);
            // On a little-endian machine the reversed arrays end in their low-order bytes, so
            // bytes 10–11 receive the low two day-count bytes and bytes 12–15 receive four time
            // bytes.
            Array.Copy(bytes1, bytes1.Length - 2, destinationArray, destinationArray.Length - 6, 2);
            Array.Copy(bytes2, bytes2.Length - 4, destinationArray, destinationArray.Length - 4, 4);
            return new Guid(destinationArray);
        }
    }
}
