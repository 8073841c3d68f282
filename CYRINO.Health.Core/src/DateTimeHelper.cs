/*
 * Date extensions: one reports whether more than Constants.ExpiryTimeSSOID minutes have passed
 * since a session start, measured against UtcNow; the other returns the latest non-null date,
 * converted to UTC.
 */
using System;
using System.Linq;

namespace CYRINO.Health.Core
{
    public static class DateTimeHelper
    {
        public static bool IsPassedSsoExpirationTime(this DateTime sessionStartDate)
        {
            return (DateTime.UtcNow - sessionStartDate).TotalMinutes > Constants.ExpiryTimeSSOID;
        }

        public static DateTime? GetMaxDateTimeUtc(this DateTime?[] dateTimes)
        {
            var datetimes = dateTimes.Where(x => x != null)
                                    .Cast<DateTime>()
                                    .ToList();

            // Empty or all-null arrays return null, which avoids Max throwing on an empty
            // sequence.
            if (datetimes.Any() )
            {
                return datetimes
                       .Max(x => x.ToUniversalTime());
            }

            return null;
        }
    }
}
