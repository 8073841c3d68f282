/*
 * Typed access to user settings: voice prompt toggles, volume, frequency choices, screen and route
 * options, and timestamps. Generic reads and saves use the Setting enum nested in DBSetting,
 * brought in by the static using.
 */
using CYRINO.Health.Core.Entity.DB;
using System;
using System.Collections.Generic;
using static CYRINO.Health.Core.Entity.DB.DBSetting;

namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface ISettingsService
    {
        /// <summary>
        /// The list of frequency choices. FrequencyInterval below holds a single int value.
        /// </summary>
        List<int> FrequencyIntervals { get; set; }

        bool GetBooleanSetting(Setting setting);
        DBSetting GetSetting(string setting);

        int FrequencyInterval { get; set; }

        float VolumeLevel { get; set; }
        bool IsDistancePromptEnabled { get; set; }
        bool IsFifteenSecLeftPromptEnabled { get; set; }
        bool IsHalfwayThroughPromptEnabled { get; set; }
        bool IsHeartRatePromptEnabled { get; set; }
        bool IsPacePromptEnabled { get; set; }
        bool IsSpeedPromptEnabled { get; set; }
        bool IsZoneMotivationEnabled { get; set; }
        bool IsZonePromptEnabled { get; set; }
        /// <summary>
        /// Generic in the value, so one method stores a setting of any type under its enum key.
        /// </summary>
        void SaveSetting<T>(Setting settingName, T settingValue);

        bool ShouldKeepScreenOn { get; set; }

        bool IsTrackRoute { get; set; }

        DateTime LastUpdateWorkoutTime { get; set; }

        DateTime UserLastUpdate { get; set; }
        /// <summary>
        /// Nullable, so an unset state is distinct from on and off.
        /// </summary>
        bool? IsPushNotificationsEnabled { get; set; }
    }
}
