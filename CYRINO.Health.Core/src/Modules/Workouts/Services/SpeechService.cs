/*
 * Speaks workout prompts through ITextToSpeechSynthesizer. Each SpeakVoicePrompts call reloads
 * voice settings, announces zone transitions of the workout template, and otherwise asks
 * ZonePromptSpeechService for in-zone heart-rate coaching. On the configured interval it also
 * speaks a TimePromptMessage summary. The previously seen zone is kept in _currentZone to detect
 * transitions. Only the constructor that takes a session model sets up the model and the prompt
 * helpers that SpeakVoicePrompts uses.
 */
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using System;
using CYRINO.Health.Core.Modules.Workouts.Models;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    public class SpeechService
    {
        private readonly ZoneWorkoutSessionModel _workoutSessionModel;
        private readonly ITextToSpeechSynthesizer _speechSynthesizer;
        private readonly ISettingsService _settingsService;

        /* Time and Distance based Voice Prompting Variables */
        private int _voiceFrequencyType;
        /// <summary>
        /// Volume used by Speak; the parameterless constructor leaves this 0.5 default, since it
        /// never loads stored settings.
        /// </summary>
        private float _volumeSetting = 0.50f;
        private int _voiceFrequencyIncrement = 300;

        private ZoneIntervalModel _currentZone;
        private TimePromptMessage _timePromptMessage;

        /* Zone based Voice Prompting Variables */
        private ZonePromptSpeechService _zonePrompt;
        private bool _inWarmUpZone = true;

        public SpeechService(ZoneWorkoutSessionModel workoutSessionModel, ISettingsService settingsService, ITextToSpeechSynthesizer speechSynthesizer)
        {
            _workoutSessionModel = workoutSessionModel;
            _speechSynthesizer = speechSynthesizer;
            _settingsService = settingsService;
            _timePromptMessage = new TimePromptMessage();
            _zonePrompt = new ZonePromptSpeechService();

            PullStoredVoiceSettings();

            // Personal heart-rate zones are loaded only for sessions that have heart-rate data.
            if (!workoutSessionModel.IsWithoutHeartRate)
            {
                _zonePrompt.SetPersonalZones(_workoutSessionModel.Profile.Zones);
            }
        }

        public SpeechService()
        {
            _speechSynthesizer = Mvx.Resolve<ITextToSpeechSynthesizer>();
            _settingsService = Mvx.Resolve<ISettingsService>();
        }

        public void SpeakVoicePrompts(int timeElapsed, int heartRate, string currentSpeed, string currentPace, string currentDistance, bool distanceReached = false)
        {
            var currentZone = _workoutSessionModel.WorkoutTemplate?.GetCurrentZone(timeElapsed);

            // Reloading on every call makes settings changed mid-workout take effect at the next
            // prompt.
            PullStoredVoiceSettings();

            if (_volumeSetting > 0)
            {
                // Freeflow templates get no zone prompts but still reach the periodic prompt
                // below; a missing template also passes this check and then finds no zone.
                if (_workoutSessionModel.WorkoutTemplate?.Type != CYRINO.Health.Core.Enums.WorkoutExerciseType.Freeflow)
                {
                    if ((currentZone != null) || (_currentZone != null))
                    {
                        // Leaving the last zone gives a null current zone, which is announced once
                        // as completion.
                        if ((_currentZone != null) && (currentZone == null))
                        {
                            Speak("Workout completed.  Entering free flow mode."); 
                        }
                        else if (currentZone != _currentZone)
                        {
                            // currentZone is non-null in this branch, because the only case with a
                            // null current zone is handled above.
                            Speak(currentZone?.Description);

                            /* Zone Prompt Service */
                            _zonePrompt.SetNewZoneSettings(timeElapsed, currentZone.Duration);

                            // Upper-casing makes the warm-up check case-insensitive, so "Warmup
                            // Easy" counts.
                            if (currentZone.Description.ToUpper().Contains("WARMUP"))
                            {
                                _inWarmUpZone = true;
                            }
                            else
                            {
                                _inWarmUpZone = false;
                            }
                        }
                        else
                        {
                            string speechMessage = _zonePrompt.GetMessage(timeElapsed, _inWarmUpZone, heartRate, currentZone, _currentZone);
                            if (!string.IsNullOrEmpty(speechMessage))
                            {
                                Speak(speechMessage);
                            }
                        }
                    }
                }
                if (_voiceFrequencyIncrement > 0)
                {
                    // Frequency type 1 fires on the distanceReached flag, and type 0 fires on
                    // elapsed-time multiples. With an increment of 300, elapsed 600 gives 600 %
                    // 300 == 0 and a prompt, 450 does not, and 0 is excluded.
                    if (((_voiceFrequencyType == 1) & (distanceReached)) 
                        || ((_voiceFrequencyType == 0) && timeElapsed > 0 && ((timeElapsed % _voiceFrequencyIncrement) == 0)))
                    {
                        var speechMessage = _timePromptMessage.GetMessage(timeElapsed, heartRate, currentSpeed, currentPace, currentDistance, _workoutSessionModel);
                        Speak(speechMessage);
                    }
                }
            }
            // Updated even when volume is 0, so unmuting does not replay a transition that was
            // missed.
            _currentZone = currentZone;
        }

        public void Speak(string text)
        {
            try
            {
                if (_volumeSetting > 0)
                {
                    // Volume is pushed to the synthesizer before every utterance; a volume of 0 or
                    // less keeps it silent.
                    _speechSynthesizer.VolumeSetting = _volumeSetting;
                    _speechSynthesizer.Speak(text, 0.7f);
                }
            }
            catch (Exception ex)
            {
                // Synthesizer failures are logged, not thrown, so a prompt failure does not
                // interrupt the caller.
                Logger.Warn("Failed to execute text to speech operation " + ex.Message, LogLevel.Error);
            }
        }

        private void PullStoredVoiceSettings()
        {
            _volumeSetting = _settingsService.VolumeLevel;
            _voiceFrequencyIncrement = _settingsService.FrequencyInterval;
            // The frequency type is reset to 0 on every reload.
            _voiceFrequencyType = 0;
            _zonePrompt.SetSettings(_settingsService);
            _timePromptMessage.SetSettings(_settingsService);
        }
    }
}
