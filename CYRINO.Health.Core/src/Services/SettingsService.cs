/*
 * Reads and writes the app settings through ISettingsDbService. A Setting value's enum name is the
 * key of its stored row. Each getter asks the store again and converts the stored value with
 * GetBoolean, GetInt, GetFloat or GetDateTime. Each setter builds a new DBSetting from the name
 * and value and passes it to SaveOrUpdateSetting. Nothing is cached here, so a value written
 * through one instance is read by any other.
 */
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Entity.DB;
using CYRINO.Health.Core.Services.Interfaces;
using static CYRINO.Health.Core.Entity.DB.DBSetting;

namespace CYRINO.Health.Core.Services
{
    /// <summary>
    /// The app settings, each kept as one DBSetting row under its Setting name. A setting never
    /// saved reads as its default.
    /// </summary>
    public class SettingsService : ISettingsService
    {
        /// <summary>
        /// The volume and the prompt interval in seconds that speech uses before anything is saved.
        /// </summary>
        private const float DefaultVolumeLevel = 0.5f;
        /// <summary>
        /// Five minutes, one of the entries in FrequencyIntervals.
        /// </summary>
        private const int DefaultFrequencyInterval = 300;

        private readonly ISettingsDbService _settingsDbService;

        public SettingsService(ISettingsDbService settingsDbService)
        {
            _settingsDbService = settingsDbService;
        }

        /// <summary>
        /// Prompt intervals in seconds; 0 turns the prompts off.
        /// </summary>
        public List<int> FrequencyIntervals { get; set; } = new List<int> { 0, 30, 60, 120, 300, 600 };

        /// <summary>
        /// The key is the enum member's ToString, for example "DistancePrompt". Renaming a Setting
        /// member changes its key, and values saved under the old name are then no longer read.
        /// </summary>
        public bool GetBooleanSetting(Setting setting) => GetSetting(setting.ToString()).GetBoolean();

        /// <summary>
        /// Takes any string, so callers can read names that are not in Setting.
        /// </summary>
        public DBSetting GetSetting(string setting) => _settingsDbService.GetSetting(setting);

        public void SaveSetting<T>(Setting settingName, T settingValue)
        {
            // Turning settingValue into the stored value is left to DBSetting's constructor, which
            // is given the raw T.
            _settingsDbService.SaveOrUpdateSetting(new DBSetting(settingName, settingValue));
        }

        public int FrequencyInterval
        {
            // Reads 300 until something is saved. After a value of 60 is saved it reads 60. The
            // setter does not check that the value is one of FrequencyIntervals.
            get => GetSetting(Setting.VoiceIntervalValue.ToString()).GetInt(DefaultFrequencyInterval);
            set => SaveSetting(Setting.VoiceIntervalValue, value);
        }

        public float VolumeLevel
        {
            // Reads 0.5 until a volume is saved.
            get => GetSetting(Setting.VolumeSetting.ToString()).GetFloat(DefaultVolumeLevel);
            set => SaveSetting(Setting.VolumeSetting, value);
        }

        public bool IsDistancePromptEnabled
        {
            // This and each bool property after it read through GetBooleanSetting, which passes no
            // default of its own, and write a bool through SaveSetting.
            get => GetBooleanSetting(Setting.DistancePrompt);
            set => SaveSetting(Setting.DistancePrompt, value);
        }

        public bool IsFifteenSecLeftPromptEnabled
        {
            get => GetBooleanSetting(Setting.FifteenSecLeftPrompt);
            set => SaveSetting(Setting.FifteenSecLeftPrompt, value);
        }

        public bool IsHalfwayThroughPromptEnabled
        {
            get => GetBooleanSetting(Setting.HalfwayThroughPrompt);
            set => SaveSetting(Setting.HalfwayThroughPrompt, value);
        }

        public bool IsHeartRatePromptEnabled
        {
            get => GetBooleanSetting(Setting.HeartRatePrompt);
            set => SaveSetting(Setting.HeartRatePrompt, value);
        }

        public bool IsPacePromptEnabled
        {
            get => GetBooleanSetting(Setting.PacePrompt);
            set => SaveSetting(Setting.PacePrompt, value);
        }

        public bool IsSpeedPromptEnabled
        {
            get => GetBooleanSetting(Setting.SpeedPrompt);
            set => SaveSetting(Setting.SpeedPrompt, value);
        }

        public bool IsZoneMotivationEnabled
        {
            get => GetBooleanSetting(Setting.ZoneMotivationPrompt);
            set => SaveSetting(Setting.ZoneMotivationPrompt, value);
        }

        public bool IsZonePromptEnabled
        {
            get => GetBooleanSetting(Setting.ZonePrompt);
            set => SaveSetting(Setting.ZonePrompt, value);
        }

        public bool ShouldKeepScreenOn
        {
            get => GetBooleanSetting(Setting.KeepScreenOn);
            set => SaveSetting(Setting.KeepScreenOn, value);
        }

        public bool IsTrackRoute
        {
            get => GetBooleanSetting(Setting.TrackRouteOn);
            set => SaveSetting(Setting.TrackRouteOn, value);
        }

        public DateTime LastUpdateWorkoutTime
        {
            // Stored under LastUpdatedTime, a key whose name differs from this property's name.
            get => GetSetting(Setting.LastUpdatedTime.ToString()).GetDateTime();
            set => SaveSetting(Setting.LastUpdatedTime, value);
        }

        public DateTime UserLastUpdate
        {
            // Stored under UpdateRequests, so look for that key in the store, not UserLastUpdate.
            get => GetSetting(Setting.UpdateRequests.ToString()).GetDateTime();
            set => SaveSetting(Setting.UpdateRequests, value);
        }

        /// <summary>
        /// Null until the user has made a choice, that is while nothing is saved.
        /// </summary>
        public bool? IsPushNotificationsEnabled
        {
            get
            {
                var setting = GetSetting(Setting.PushNotifications.ToString());
                // A null Value means nothing has been saved, which keeps "not asked yet" apart
                // from a saved false. The cast gives the conditional its bool? type.
                return setting.Value == null ? (bool?)null : setting.GetBoolean();
            }
            set => SaveSetting(Setting.PushNotifications, value);
        }
    }
}
