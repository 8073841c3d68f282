/*
 * Heart-rate zone page inside a cardio tracking tab. It compares the live heart rate with the
 * zones of a metabolic profile, and with the zone the workout template asks for at the current
 * elapsed time. Init stores the template, id and profile key and sets freeflow mode. Start then
 * loads Profile from the data manager, but only when a key was given. Each HeartRate change also
 * raises CurrentTargetZone so the view re-reads it, and UpdateTargetZoneDescription refreshes
 * TargetZone from TimeElapsed. Zones are shown only while the workout is neither freeflow nor
 * completed.
 */
using System;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels.Dialogs;
using CYRINO.Health.Core.ViewModels.Interfaces;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout
{
    public class CardioTrackingViewModel : CardioTrackingBaseViewModel
    {
        WorkoutExerciseType _workoutExerciseType;
        readonly IWorkoutDataManager _dataManager;
        readonly ISettingsService _settingsService;

        int _timeElapsed;
        public int TimeElapsed { get { return _timeElapsed; } set { _timeElapsed = value; RaisePropertyChanged(() => TimeElapsed); } }

        int _id;
        string _profileKey;

        bool _isFreeflow;
        /// <summary>
        /// Setting IsFreeflow or IsCompleted also notifies ShowZones, which is computed from both
        /// and has no backing field.
        /// </summary>
        public bool IsFreeflow { get { return _isFreeflow; } set { _isFreeflow = value; RaisePropertyChanged(() => IsFreeflow); RaisePropertyChanged(() => ShowZones); } }

        bool _isCompleted;
        public bool IsCompleted { get { return _isCompleted; } set { _isCompleted = value; RaisePropertyChanged(() => IsCompleted); RaisePropertyChanged(() => ShowZones); } }

        public bool ShowZones => !IsCompleted && !IsFreeflow;

        int _heartRate;
        /// <summary>
        /// CurrentTargetZone is computed from HeartRate, so it is notified here as well.
        /// </summary>
        public override int HeartRate { get { return _heartRate; } set { _heartRate = value; RaisePropertyChanged(() => HeartRate); RaisePropertyChanged(() => CurrentTargetZone); } }

        public ZoneWorkoutTemplateModel WorkoutTemplate { get; set; }

        /// <summary>
        /// Looks up the heart rate in Profile's zones. If GetZoneType gives First while the rate is
        /// below that zone's bottom, the result is None instead; with a first-zone bottom of 100, a
        /// rate of 90 yields None.
        /// </summary>
        public ZoneType CurrentTargetZone
        {
            get
            {
                Profile.Zones.Find(z => z.Bottom <= HeartRate && (HeartRate <= z.Top || z.Top == 0));
                var zone = Profile.GetZoneType(HeartRate);
                var zoneModel = Profile.GetZone(zone);
                if (zone == ZoneType.First && zoneModel.Bottom > HeartRate)
                {
                    return ZoneType.None;
                }
                return zone;
            }
        }

        ZoneType _targetZone;
        public ZoneType TargetZone { get { return _targetZone; } set { _targetZone = value; RaisePropertyChanged(() => TargetZone); } }

        /// <summary>
        /// Because the parent tab is held weakly, this page does not keep it alive. ParentModel is
        /// null once the parent has been collected, or when the two-argument constructor was used.
        /// </summary>
        readonly WeakReference _weakModel;
        public CardioTrackingTabViewModel ParentModel
        {
            get
            {
                if (_weakModel != null && _weakModel.IsAlive)
                {
                    return _weakModel.Target as CardioTrackingTabViewModel;
                }
                return null;
            }
        }

        public CardioTrackingViewModel(IWorkoutDataManager dataManager, ISettingsService settingsService)
        {
            _dataManager = dataManager;
            _settingsService = settingsService;
        }

        public bool ShouldKeepScreenOn => _settingsService.ShouldKeepScreenOn;

        /// <summary>
        /// Only this constructor sets the parent link and the upper-cased title; the other leaves
        /// both unset.
        /// </summary>
        public CardioTrackingViewModel(WeakReference weakModel, IWorkoutDataManager dataManager, ISettingsService settingsService) : this(dataManager, settingsService)
        {
            _weakModel = weakModel;
            DisplayTitle = AppRes.Strings.HRZones.ToUpper();
        }

        public void Init(int id, string profileKey, ZoneWorkoutTemplateModel zoneWorkoutTemplateModel)
        {
            _id = id;
            _profileKey = profileKey;

            _workoutExerciseType = zoneWorkoutTemplateModel.Type;
            // Freeflow is decided only by the template's exercise type, and it also drives
            // ShowZones and TargetZone.
            IsFreeflow = _workoutExerciseType == WorkoutExerciseType.Freeflow;
            WorkoutTemplate = zoneWorkoutTemplateModel;
        }

        public override void Start()
        {
            base.Start();

            // Without a profile key, Profile keeps whatever value it had before Start.
            if (_profileKey != null)
            {
                Profile = _dataManager.GetMetabolicProfile(_profileKey);
            }

        }

        public void UpdateTargetZoneDescription(bool isBadHearRate, ZoneWorkoutTemplateModel workoutTemplate)
        {
            // The target comes from the template interval that covers TimeElapsed; with no
            // matching interval, or in freeflow mode, it is None.
            ZoneIntervalModel currentInterval = workoutTemplate.GetCurrentZone(TimeElapsed);
            TargetZone = (currentInterval == null || IsFreeflow) ? ZoneType.None : currentInterval.ZoneType;
        }



        public XStyle TrainingFinishedStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Green,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Disabled = AppRes.ColorGuide.Gray11,
            Font = FontType.System_Regular,
            Size = 16,
            BorderRadius = 0
        };
        /// <summary>
        /// Unlike the filled green primary and finished styles, this one sets no background and is
        /// drawn as a green outline with a 2-wide border.
        /// </summary>
        public XStyle SecondaryButtonStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green,
            BorderColor = AppRes.ColorGuide.Green,
            BorderColor_Pressed = AppRes.ColorGuide.GreenDark,
            BorderColor_Disabled = AppRes.ColorGuide.Gray11,
            BorderWidth = 2,
            BorderRadius = 3,
            Size = 16
        };
        public XStyle SubheadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17
        };
        public XStyle PrimaryButtonStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Green,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Disabled = AppRes.ColorGuide.Gray11,
            Font = FontType.System_Regular,
            Size = 16,
            BorderColor = AppRes.ColorGuide.Green,
            BorderColor_Pressed = AppRes.ColorGuide.GreenDark,
            BorderColor_Disabled = AppRes.ColorGuide.Gray11,
            BorderWidth = 1,
            BorderRadius = 3
        };

    }
}
