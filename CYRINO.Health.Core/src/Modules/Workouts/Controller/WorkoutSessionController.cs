/*
 * Runs a live workout session. A one-second timer works out elapsed time from the workout start
 * minus the total pause time, saves session state every ten seconds, raises OnTimerTick and drives
 * the speech prompts. Heart-rate and location readings come in through NewHeartRateRecord and
 * NewLocationRecord. These filter the readings, update the heart-rate, speed, pace and distance
 * values that the prompts read, and store the readings through IWorkoutDataManager while the
 * session is active and not paused. StartNewSession or the restoring constructor must run first,
 * because they create the SpeechService and _activeSessionState that the tick and location paths
 * use. Pause and Resume stop and restart the timer and add to the pause total, and Finish stops
 * the timer and closes the stored session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Services.Interfaces;
using MvvmCross.Platform;

using ElapsedEventArgs = CYRINO.Health.Core.Interfaces.ElapsedEventArgs;

namespace CYRINO.Health.Core.Modules.Workouts.Controller
{
    public class WorkoutSessionController : IWorkoutSessionController
    {
        private bool _timerContinue;
        private readonly ITimer _timer;
        /// <summary>
        /// Passed to the speech service through the distance-prompt check in NewLocationRecord;
        /// StartNewSession replaces it with the FrequencyInterval setting.
        /// </summary>
        private int _voiceFrequencyIncrement = 300;

        private SpeechService _speechService;
        private readonly IWorkoutDataManager _workoutDataManager;
        private readonly ISettingsService _settingsService;

        private string _workoutSessionKey;
        private readonly Queue<int> _hearRateQueue; 
        private readonly Queue<float> _speedQueue;
        /// <summary>
        /// Set when the session is paused; Resume measures the pause length from this moment.
        /// </summary>
        private DateTime _lastPause = DateTime.UtcNow;

        private bool _isWithoutHeartRateWorkout;
        /// <summary>
        /// Counts disconnect announcements so that only the first five are spoken; StartNewSession
        /// resets it to zero.
        /// </summary>
        private int _deviceDisconnectedAnnounceCount;

        private ActiveSessionStateModel _activeSessionState;
        private bool _badHeartRateDetected;
        private int _badHeartRateDuration;
        /// <summary>
        /// Total seconds the session has spent paused. It is subtracted from wall-clock time on
        /// every tick and is also stored with each heart-rate record.
        /// </summary>
        private double _pauseDuration;
        private string _currentSpeed = "0";
        private string _currentPace = "0";
        private string _currentDistance = "0";

        /// <summary>
        /// 0 makes _timer_Elapsed give prompts on every tick; 1 makes NewLocationRecord give
        /// prompts at distance marks.
        /// </summary>
        private int _voiceFrequencyType;
        /// <summary>
        /// Whole-mile value of the last distance prompt, so the same mark is not spoken twice.
        /// </summary>
        private int _voiceDistanceIncrementSpoken;
        private int _currentHeartRate;

        public event TimerTickEventHandler OnTimerTick = (a, b) => { };

        /// <summary>
        /// Sets up an idle controller with a one-second auto-repeating timer. The timer is not
        /// started here; StartNewSession or the restoring constructor starts it.
        /// </summary>
        public WorkoutSessionController(IWorkoutDataManager workoutDataManager, ISettingsService settingsService, ITimer timer)
        {
            _hearRateQueue = new Queue<int>();
            _speedQueue = new Queue<float>();

            _workoutDataManager = workoutDataManager;
            _settingsService = settingsService;

            _timer = timer;
            _timer.Interval = 1000;
            _timer.AutoReset = true;
            _timer.Elapsed += _timer_Elapsed;

            TimeElapsed = 0;
            IsActive = false;
            IsPaused = false;
            IsFinished = false;
            _pauseDuration = 0;
        }

        /// <summary>
        /// Restores a session that was already running. Any wall-clock time since the start that is
        /// not in SecondsElapsed counts as pause time, so the timer continues from the saved value.
        /// Example: a workout started 600 s ago with 500 s saved gives _pauseDuration 100.
        /// </summary>
        public WorkoutSessionController(ActiveSessionStateModel activeSession, IWorkoutDataManager trainingDataManager, ISettingsService settingsService, ITimer timer)
            : this(trainingDataManager, settingsService, timer)
        {
            TimeElapsed = activeSession.SecondsElapsed;
            IsPaused = activeSession.IsPaused;
            _isWithoutHeartRateWorkout = activeSession.Workout.IsWithoutHeartRate;
            _pauseDuration = (DateTime.UtcNow - activeSession.Workout.StartTime).TotalSeconds - activeSession.SecondsElapsed;

            _workoutSessionKey = activeSession.Workout.Id;
            IsActive = true;

            _speechService = new SpeechService(activeSession.Workout, _settingsService, Mvx.Resolve<ITextToSpeechSynthesizer>());
            _activeSessionState = activeSession;
            _timer.Start();
        }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed time comes from the clock, not from counting ticks, so late or missed ticks
            // cause no drift. Example: started 100 s ago with 20 s paused gives 80.
            TimeElapsed = (int)((DateTime.UtcNow - _activeSessionState.Workout.StartTime).TotalSeconds - _pauseDuration);
            CYRINO.Mobile.Util.Logger.Debug(TimeElapsed.ToString());

            bool isNotWorking = false;
            // A bad reading from NewHeartRateRecord sets the flag. Each tick that passes without a
            // valid reading adds one second to the counter.
            if (_badHeartRateDetected)
            {
                _badHeartRateDuration++;
                if ((_badHeartRateDuration) >= 30 + 1)
                {
                    // The warning is spoken only once, on the 31st second. After that the tick
                    // event keeps reporting BadHeartRate until a valid reading resets the counter.
                    if (_badHeartRateDuration == 30+1)
                    {
                        _speechService.Speak("The heart rate monitor is experiencing issues, please re-position or check the battery");
                    }

                    isNotWorking = true;
                }
            }

            _activeSessionState.SecondsElapsed = TimeElapsed;
            // The session state is saved to storage every ten elapsed seconds; the in-memory copy
            // is updated on every tick.
            if (TimeElapsed % 10 == 0)
            {
                _workoutDataManager.UpdateActiveSessionState(_activeSessionState);
            }

            OnTimerTick(this, new TimerTickEventArgs(TimeElapsed) {BadHeartRate = isNotWorking});

            if (_voiceFrequencyType == 0)
            {
                _speechService.SpeakVoicePrompts(TimeElapsed, _currentHeartRate, _currentSpeed, _currentPace, _currentDistance);
            }
        }

        /// <summary>
        /// Keeps the last five speeds and returns their mean. Example: the queue holds 3,4,5,6,7;
        /// adding 8 drops 3, so the result is 6.
        /// </summary>
        private float GetInterpolatedSpeed(float speed)
        {
            _speedQueue.Enqueue(speed);
            if (_speedQueue.Count > 5)
            {
                _speedQueue.Dequeue();
            }

            return GetAverageSpeed();
        }

        private float GetAverageSpeed()
        {
            if (_speedQueue != null && _speedQueue.Count > 0)
            {
                return _speedQueue.Average();
            }

            return 0;
        }

        public bool IsActive { get; private set; }
        /// <summary>
        /// A new SpeechService is made and the queues are cleared on every call. A new stored
        /// session, state record and timer start happen only when no session is active; otherwise
        /// the existing key comes back.
        /// </summary>
        public string StartNewSession(ZoneWorkoutSessionModel workout)
        {
            _speechService = new SpeechService(workout, _settingsService, Mvx.Resolve<ITextToSpeechSynthesizer>());
            _hearRateQueue.Clear();
            _speedQueue.Clear();
            _isWithoutHeartRateWorkout = workout.IsWithoutHeartRate;

            if (!IsActive)
            {
                _workoutSessionKey = _workoutDataManager.AddZoneWorkoutSession(workout);
                PullStoredVoiceSettings();

                _activeSessionState = new ActiveSessionStateModel();
                _activeSessionState.Workout = workout;
                _activeSessionState.SecondsElapsed = 0;
                _activeSessionState.IsPaused = false;
                _pauseDuration = 0;
                _workoutDataManager.SaveActiveSessionState(_activeSessionState);

                IsActive = true;
                TimeElapsed = 0;
                _timer.Start();
                _deviceDisconnectedAnnounceCount = 0;
            }

            return _workoutSessionKey;
        }

        public void DeviceDisconnected(bool isManualDisconnect)
        {
            // Manual disconnects and inactive sessions are ignored. Announcements after the fifth
            // are still counted but not spoken.
            if (_speechService != null && IsActive && !isManualDisconnect)
            {
                // track only first 5 announces in voice playback
                if (_deviceDisconnectedAnnounceCount < 5)
                {
                    _speechService.Speak("Device was disconnected. Please, check connection");
                }

                // track voice announcement count
                _deviceDisconnectedAnnounceCount++;
            }
        }

        /// <summary>
        /// Resets timing and location-filter state. The session is then removed from storage and
        /// closed. A failure there is logged, and the result still carries the key and template id,
        /// with Json left unset.
        /// </summary>
        public WorkoutSessionResult Finish()
        {
            _timerContinue = false;
            _timer.Stop();

            TimeElapsed = 0;
            IsActive = false;
            IsPaused = false;
            IsFinished = true;

            _previousLocation = null;
            _averageSpeed = 0;
            _locationsCount = 0;

            WorkoutSessionResult result = new WorkoutSessionResult();

            try
            {
                _workoutDataManager.DeleteActiveSessionState();
                result.Json = _workoutDataManager.FinishZoneWorkoutSession(_workoutSessionKey);
                
            }
            catch (Exception ex)
            {
                CYRINO.Mobile.Util.Logger.Error("FinishWorkoutSession failed with " + ex.Message);
            }

            result.LocalKey = _workoutSessionKey;
            result.TemplateId = _activeSessionState.Workout.WorkoutTemplateId;
            return result;
        }

        /// <summary>
        /// A reading below 25 only marks the heart rate as bad and returns 0. It does not reset the
        /// bad-reading counter, so the tick-driven warning can still fire.
        /// </summary>
        public int NewHeartRateRecord(int rate)
        {
            if (rate < 25)
            {
                _badHeartRateDetected = true;
                return 0;
            }
            
            // Readings above the maximum are capped rather than rejected.
            if (rate > Constants.MAXIMUM_HEART_RATE)
            {
                rate = Constants.MAXIMUM_HEART_RATE;
            }

            _currentHeartRate = rate;

            _badHeartRateDetected = false;
            _badHeartRateDuration = 0;

            // The current heart rate is updated even when paused, but the reading is stored only
            // while the session is active and not paused.
            if (!IsPaused && IsActive)
            {
                _workoutDataManager.AddDBHeartRateData(rate, _workoutSessionKey, _pauseDuration);
            }

            return rate;
        }

        public bool IsFinished { get; private set; }
        public bool IsPaused { get; private set; }
        public int TimeElapsed { get; private set; }
        

        public bool IsGPSEnabled { get; set; }

        /// <summary>
        /// Running mean of accepted speeds, used to reject sudden jumps once more than ten fixes
        /// have been accepted.
        /// </summary>
        private double _averageSpeed;
        private int _locationsCount;
        private LocationDataModel _previousLocation;
        public void NewLocationRecord(LocationDataModel data, ILocationListener listener, bool isBackground = false)
        {
            // Speeds above 65 are always dropped. A speed is also dropped when it is more than
            // deltaThreshold above the running mean: 5 by default, 28 for cycling, 14 for rowing.
            int upperThreshold = 65;
            int deltaThreshold = 5;

            double runningDistance = 0;
            switch (_activeSessionState.Workout.Type)
            {
                case WorkoutSessionType.Cycling:
                    deltaThreshold = 28;
                    break;
                case WorkoutSessionType.Rowing:
                    deltaThreshold = 14;
                    break;
            }

            data.Distance = 0f;
            data.TimeStamp = DateTime.UtcNow;
            // Distance adds up from fix to fix. It is worked out before the filters, so a rejected
            // fix still updates the spoken distance but does not become the next baseline.
            if (_previousLocation != null)
            {
                double distance = Helpers.LocationHelper.CalculateDistance(data.Latitude, data.Longitude, _previousLocation.Latitude, _previousLocation.Longitude);
                data.Distance = _previousLocation.Distance + (float)distance;

                // 0.00062137 is miles per metre. Example: 1609 m gives 0.99978, which rounds to
                // "1.0 miles".
                runningDistance = data.Distance * 0.00062137;
                var flooredDistance = System.Math.Round(runningDistance, 1);
                _currentDistance = $"{flooredDistance:####0.0}" + " miles";
            }

            if (_locationsCount > 10 && (data.Speed > _averageSpeed + deltaThreshold))
            {
                return;
            }

            if (data.Speed > upperThreshold)
            {
                return;
            }

            // Updates the mean as (old mean × count + new) / (count + 1). Example: a mean of 4
            // over 3 fixes plus 8 gives 5.
            _averageSpeed = (_averageSpeed * _locationsCount + data.Speed) / (_locationsCount + 1);

            // A fix at the same coordinates stops here: it is not smoothed, stored or passed to
            // the listener.
            if (_previousLocation != null && Math.Abs(data.Latitude - _previousLocation.Latitude) < 0.0000000001 && Math.Abs(data.Longitude - _previousLocation.Longitude) < 0.0000000001)
            {
                return;
            }

            data.Speed = GetInterpolatedSpeed((float)data.Speed);

            // Speed and Pace Voice Prompt
            // -----------------
            // FOR SPEED
            // If the prompt is MPH - we need to convert m/s to miles per hour => # * 2.236936330795288
            if (data.Speed > 0.5)
            {
                // Converts m/s to mph, then works out minutes per mile. Example: 3 m/s is 6.71
                // mph, which gives 8.94 minutes, shown as 8 minutes 56 seconds.
                float speed = (float) (data.Speed * 2.236936330795288);
                double pace = 60f / speed;
                double minutes = System.Math.Truncate(pace);
                double seconds = System.Math.Round((pace - minutes) * 60);

                _currentSpeed = string.Format("{0}", speed.ToString("####0.0")) + " miles per hour";
                _currentPace = minutes + " minutes " + seconds + " seconds per mile";
            }
            else
            {
                _currentSpeed = "";
                _currentPace = "";
            }

            // The first fix is only a baseline and is not stored. Later fixes are stored only
            // while the session is active and not paused.
            if (_locationsCount != 0 && !IsPaused && IsActive)
            {
                _workoutDataManager.AddLocationDataToWorkoutSession(data, _workoutSessionKey);
                _activeSessionState.Workout.Locations.Add(data);
            }
            
            _previousLocation = data;
            _locationsCount++;

            // The listener is told only for foreground updates.
            if (listener != null && !isBackground)
            {
                listener.OnLocationChanged(data);
            }

            if (_voiceFrequencyType == 1 && !IsPaused)
            {
                float flooredDistance = (float)Math.Round(runningDistance, 1);
                // The prompt needs a whole-mile rounded distance that differs from the last one
                // spoken and divides _voiceFrequencyIncrement. Example: with 300, reaching 3.0
                // miles gives 300 % 3 == 0, so it speaks and records 3.
                if ((int)((flooredDistance - (int)flooredDistance) * 10) == 0 && 
                    (int)flooredDistance != _voiceDistanceIncrementSpoken && 
                    _voiceFrequencyIncrement % (int)flooredDistance == 0)
                {
                    _speechService.SpeakVoicePrompts(TimeElapsed, _currentHeartRate, _currentSpeed, _currentPace, _currentDistance, true);
                    _voiceDistanceIncrementSpoken = (int)flooredDistance;
                }
            }
        }

        /// <summary>
        /// Saves the paused flag and stops the timer. The pause start time is noted so that Resume
        /// can add the gap to _pauseDuration.
        /// </summary>
        public void Pause()
        {
            IsPaused = true;
            _workoutDataManager.AddPauseResumeDataToWorkoutSession(PauseResume.Paused, _workoutSessionKey);
            _activeSessionState.IsPaused = true;
            _workoutDataManager.SaveActiveSessionState(_activeSessionState);

            _timerContinue = false;
            _timer.Stop();

            _lastPause = DateTime.UtcNow;
        }

        public void Resume()
        {
            IsPaused = false;
            _workoutDataManager.AddPauseResumeDataToWorkoutSession(PauseResume.Resumed, _workoutSessionKey);
            _activeSessionState.IsPaused = false;
            _workoutDataManager.SaveActiveSessionState(_activeSessionState);

            // Example: a pause of 45 s adds 45 to _pauseDuration, so the next tick's elapsed time
            // leaves those 45 s out.
            _pauseDuration += (DateTime.UtcNow - _lastPause).TotalSeconds;

            _timer.Start();
        }

        /// <summary>
        /// Returns null when no session is active. Otherwise the stored model gets the
        /// without-heart-rate flag of this controller.
        /// </summary>
        public async Task<ZoneWorkoutSessionModel> GetSessionModel()
        {
            if (IsActive)
            {
                var info = await _workoutDataManager.GetZoneWorkoutSessionModel(_workoutSessionKey);
                info.IsWithoutHeartRate = _isWithoutHeartRateWorkout;

                return info;
            }

            return null;
        }

        public List<LocationDataModel> GetLocations()
        {
            return _activeSessionState?.Workout?.Locations;
        }

        /// <summary>
        /// Reads the prompt interval from settings and chooses the per-tick prompt mode.
        /// </summary>
        private void PullStoredVoiceSettings()
        {
            _voiceFrequencyIncrement = _settingsService.FrequencyInterval;

            _voiceFrequencyType = 0;
        }
    }

    public class TimerTickEventArgs : EventArgs
    {
        public int CurrentTime { get; set; }
        public bool BadHeartRate { get; set; }

        public TimerTickEventArgs(int tick)
        {
            CurrentTime = tick;
        }
    }
}
