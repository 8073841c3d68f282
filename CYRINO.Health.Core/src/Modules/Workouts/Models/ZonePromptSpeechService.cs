/*
 * Builds the spoken coaching text for a zone workout tick. It checks three independent prompts:
 * fifteen seconds left, halfway through, and heart-rate motivation. Call SetSettings to choose
 * which prompts are enabled, SetPersonalZones before any motivation check can run, and
 * SetNewZoneSettings at the start of each zone to record its start time and duration and to re-arm
 * the one-shot prompts. GetMessage is then polled with the elapsed seconds and current heart rate.
 * It may join several prompts into one string and returns an empty string when nothing is due.
 */
using System.Collections.Generic;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Modules.Workouts.Models
{
	public class ZonePromptSpeechService
    {
        private PersonalZoneSpeechService _personalZones;
        private bool _halfwayThroughPrompt;
        private bool _fifteenSecLeftPrompt;
        private bool _zoneMotivationPrompt;

        /// <summary>
        /// These start as true, so the fifteen-second and halfway prompts stay silent until
        /// SetNewZoneSettings first clears them.
        /// </summary>
        private bool _spoken15SecPrompt = true;
        private bool _spokenHalfWayPrompt = true;
        private bool _spokenZoneMotivationPrompt = true;
        private int _currentZoneStartTime;
        private int _currentZoneDuration;
        /// <summary>
        /// Records the second of the last motivation prompt; another is allowed 30 seconds after
        /// it. Starting at 0 means motivation can fire from second 30 even before any zone is set.
        /// </summary>
        private int _spokenZoneMotivationPromptTime = 0;

        public void SetSettings(ISettingsService settingService)
        {
            _halfwayThroughPrompt = settingService.IsHalfwayThroughPromptEnabled;
            _fifteenSecLeftPrompt = settingService.IsFifteenSecLeftPromptEnabled;
            _zoneMotivationPrompt = settingService.IsZoneMotivationEnabled;
        }

        public void SetPersonalZones(List<ZoneModel> zoneModels)
        {
            _personalZones = new PersonalZoneSpeechService(zoneModels);
        }

        public void SetNewZoneSettings(int timeElapsed, int zoneDuration)
        {
            _currentZoneStartTime = timeElapsed;
            _currentZoneDuration = zoneDuration;
            _spoken15SecPrompt = false;
            _spokenHalfWayPrompt = false;
            _spokenZoneMotivationPrompt = false;
        }

        public string GetMessage(int timeElapsed, bool inWarmUpZone, int heartRate, ZoneIntervalModel zone, ZoneIntervalModel currentZone)
        {
            var message = "";
            // Remaining time is the zone's start plus its duration minus the elapsed time. For
            // example, start 100 and duration 120 at second 206 leaves 14, so the prompt fires
            // once.
            if (_fifteenSecLeftPrompt && _currentZoneStartTime + _currentZoneDuration - timeElapsed <= 15 && !_spoken15SecPrompt && !inWarmUpZone)
            {
                message += $"fifteen seconds remaining in {zone?.ZoneType.GetName()}.";
                _spoken15SecPrompt = true;
            }
            // The halfway point uses integer division, so for start 100 and duration 121 it falls
            // at second 160.
            if(_halfwayThroughPrompt && _currentZoneStartTime + _currentZoneDuration / 2 <= timeElapsed && !_spokenHalfWayPrompt && !inWarmUpZone)
            {
                message += $"fifty percent complete with {zone?.ZoneType.GetName()}.";
                _spokenHalfWayPrompt = true;
            }
            if(_zoneMotivationPrompt && !inWarmUpZone)
            {

                // Fires if nothing has been spoken in this zone yet, or repeats every 30 seconds
                // after the last motivation prompt.
                if (!_spokenZoneMotivationPrompt || (_spokenZoneMotivationPrompt && _spokenZoneMotivationPromptTime + 30 <= timeElapsed))
                {
                    {
                        // Requires SetPersonalZones to have run; a null zone here means the heart
                        // rate is outside every personal zone.
                        var actualZone = _personalZones.GetCurrentHeartRateZone(heartRate);
                        if (actualZone == null)
                        {
                            if (_currentZoneStartTime + 30 <= timeElapsed) //only after 30seconds of zone top speak
                            {
                                // Only rates below the lowest or above the highest personal zone
                                // produce text, so a rate in a gap between zones says nothing.
                                if (heartRate < _personalZones.LowestHeartRate)
                                {
                                    message += $"increase intensity to reach {zone?.ZoneType.GetName()}";
                                    _spokenZoneMotivationPrompt = true;
                                    _spokenZoneMotivationPromptTime = timeElapsed;
                                }
                                else if (heartRate > _personalZones.HighestHeartRate)
                                {
                                    message += $"decrease intensity to reach {zone?.ZoneType.GetName()}";
                                    _spokenZoneMotivationPrompt = true;
                                    _spokenZoneMotivationPromptTime = timeElapsed;
                                }
                            }
                        }
                        else if (actualZone?.Type != currentZone?.ZoneType)
                        {
                            if (_currentZoneStartTime + 30 <= timeElapsed) //only after 30seconds of zone top speak
                            {
                                var range = _personalZones.GetExpectedHeartRateZone(currentZone.ZoneType);
                                // A 2-beat tolerance applies around the expected range. For a
                                // range of 120 to 140, a rate of 143 asks for less intensity,
                                // while 142 or 118 stays silent.
                                if (heartRate > range.Top + 2)
                                {
                                    message += $"decrease intensity to reach {zone?.ZoneType.GetName()}";
                                    _spokenZoneMotivationPrompt = true;
                                    _spokenZoneMotivationPromptTime = timeElapsed;
                                }
                                else if (heartRate < range.Bottom - 2)
                                {
                                    message += $"increase intensity to reach {zone?.ZoneType.GetName()}";
                                    _spokenZoneMotivationPrompt = true;
                                    _spokenZoneMotivationPromptTime = timeElapsed;
                                }
                            }
                        }
                    }
                }
            }
            return message;
        }
    }
}
