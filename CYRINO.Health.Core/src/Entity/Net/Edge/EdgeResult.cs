/*
 * One event record, whose first recurrence string is exposed as the parsed values Freq, Until and
 * ByDay. All three read through GetProperty, which splits that string into semicolon-separated
 * KEY=VALUE pairs. When recurrence is null, empty or lacks the key, GetProperty returns an empty
 * string, and each property falls back to a default instead of throwing.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Entity.Net.Edge
{
    public class EdgeResult
    {
        public string id { get; set; }
        public string summary { get; set; }
        public string description { get; set; }
        public EdgeReservationStatus status { get; set; }
        public string timezone { get; set; }
        public List<string> recurrence { get; set; }
        public string recurringEventId { get; set; }

        /// <summary>
        /// "private" is a C# keyword, so the JSON key is bound to edgePrivate through the
        /// attribute.
        /// </summary>
        [JsonProperty("private")]
        public bool edgePrivate { get; set; }
        public bool deleted { get; set; }
        public List<string> tags { get; set; }
        public EdgeLocation location { get; set; }
        public EdgeDateTime start { get; set; }
        public EdgeDateTime end { get; set; }
        public EdgeInstructor creator { get; set; }
        public EdgeInstructor organizer { get; set; }
        public EventData eventData { get; set; }
        public string created { get; set; }
        public string updated { get; set; }

        public ReservationFrequency Freq
        {
            get
            {
                // The TryParse result is not checked. For a missing or unknown value, frequency
                // keeps the enum's zero value. Matching is case-sensitive, and a numeric string
                // also parses.
                Enum.TryParse(GetProperty("FREQ"), out ReservationFrequency frequency);
                return frequency;
            }
        }
        public DateTime Until
        {
            get
            {
                 // The text must match yyyyMMddTHHmmss exactly; a date-only value or a trailing Z
                 // fails and falls through to the sentinel. AssumeUniversal gives the parsed value
                 // a zero offset.
                 if (DateTimeOffset.TryParseExact(GetProperty("UNTIL"), "yyyyMMddTHHmmss", null, System.Globalization.DateTimeStyles.AssumeUniversal, out DateTimeOffset until))
                {
                    // Because the offset is zero, until.DateTime is already UTC clock time;
                    // SpecifyKind only marks it Utc without shifting it.
                    return DateTime.SpecifyKind(until.DateTime, DateTimeKind.Utc);
                }
                // DateTime.MinValue marked Utc is the sentinel for a missing or unparseable UNTIL,
                // so callers can compare against it.
                return DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            }
        }
        /// <summary>
        /// Returned raw. Example: a first recurrence of FREQ=WEEKLY;BYDAY=MO,WE gives "MO,WE",
        /// still one string.
        /// </summary>
        public string ByDay => GetProperty("BYDAY");

        private string GetProperty(string propertyName)
        {
            if (recurrence != null && recurrence.Any())
            {
                // Only the first recurrence entry is read; any later entries are ignored.
                var recurrenceParameterString = recurrence.First().Split(";".ToCharArray());
                foreach (string parameter in recurrenceParameterString)
                {
                    var parameterArray = parameter.Split("=".ToCharArray());
                    // Keys must match exactly, so a prefixed pair such as RRULE:FREQ is not FREQ.
                    // Tokens without '=' are skipped, and only the text between the first and
                    // second '=' is returned: A=b=c yields "b".
                    if (parameterArray.Length >= 2 && parameterArray[0] == propertyName)
                        return parameterArray[1];
                }
            }
            return string.Empty;
        }
    }
}
