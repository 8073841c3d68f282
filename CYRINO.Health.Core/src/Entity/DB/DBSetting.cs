/*
 * Stores one app setting per row in a SQLite table, keyed by the Setting enum name, with every
 * value kept as a string. The typed constructor writes the string and each Get method parses it
 * back, returning a fallback when parsing fails, so a missing or malformed value does not throw on
 * read.
 */
using System;
using System.Globalization;
using SQLite;

namespace CYRINO.Health.Core.Entity.DB
{
    public class DBSetting
    {
        #region Nested type: Setting

        /// <summary>
        /// Rows are keyed by the member's name via ToString, so renaming a member leaves existing
        /// rows under the old key.
        /// </summary>
        public enum Setting
        {
            LegalConsentApproved,
            EmailSecurityInterrupterShown,
            PushNotifications,
            UpdateRequests,
            ZoneMotivationPrompt,
            FifteenSecLeftPrompt,
            HalfwayThroughPrompt,
            VolumeSetting,
            VoiceIntervalValue,
            HeartRatePrompt,
            SpeedPrompt,
            ZonePrompt,
            DistancePrompt,
            PacePrompt,
            KeepScreenOn,

            LastUpdatedTime,

            // map settings
            TrackRouteOn,

            // To save last updated time of goal sets
            GoalSetsSyncDate,
        }

        #endregion

        /// <summary>
        /// The constructor and GetDateTime both use this format with the invariant culture, so a
        /// stored date parses back; milliseconds are dropped.
        /// </summary>
        private const string _dateFormat = "MM/dd/yyyy HH:mm:ss";

        public DBSetting()
        {
        }

        /// <summary>
        /// Any value that is not a DateTime is stored with its own ToString, so val must not be
        /// null; a bool becomes "True" or "False", which GetBoolean accepts.
        /// </summary>
        public DBSetting(Setting type, object val)
        {
            Name = type.ToString();
            if (val is DateTime)
                Value = ((DateTime)val).ToString(_dateFormat, CultureInfo.InvariantCulture);
            else
                Value = val.ToString();
        }

        [PrimaryKey]
        public string Name { get; set; }

        public string Value { get; set; }

        public int GetInt(int iDefault = 0)
        {
            int val;
            // For example, a Value of "42" gives 42, while "abc" or null gives iDefault.
            return !int.TryParse(Value, out val) ? iDefault : val;
        }

        public bool GetBoolean(bool bDefault = false)
        {
            bool val;
            return !bool.TryParse(Value, out val) ? bDefault : val;
        }

        public DateTime GetDateTime()
        {
            DateTime val;
            // This getter has no fallback parameter: on failure it returns new DateTime(), which
            // is DateTime.MinValue, and a parsed value has Kind Unspecified.
            return !DateTime.TryParseExact(Value, _dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out val) ? new DateTime() : val;
        }

        public float GetFloat(float fDefault = 0.0f)
        {
            float val;
            return !float.TryParse(Value, out val) ? fDefault : val;
        }
    }

    public class DBVersion
    {
        public string Version { get; set; }
    }
}
