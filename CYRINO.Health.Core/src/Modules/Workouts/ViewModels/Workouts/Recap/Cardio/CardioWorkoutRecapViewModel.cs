/*
 * Builds the recap screen for a finished cardio workout that has heart-rate data. After the base
 * class loads the workout, InitWorkoutData looks up the zone template, sets the name, activity
 * label and favorite state, and, when channel activity exists, runs LoadAndFillActivityInfo on a
 * background task. That method computes the total seconds first, then fills locations, the zone
 * list and the heart-rate history. Favorite and Repeat both read the template Id stored during
 * InitWorkoutData.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.History;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using static CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout.CardioWorkoutWithoutHRViewModel;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio
{
    public class CardioWorkoutRecapViewModel : CardioWorkoutWithoutHRRecapViewModel, ICardioWorkoutRecapViewModel
    {
        #region Fields

        /// <summary>
        /// Loaded by workout id in InitWorkoutData; when the lookup returns null, IsActionEnabled
        /// stays false.
        /// </summary>
        private Services.Entities.Db.DBZoneWorkoutTemplate _workoutTemplate;

        private int _maxHeartRate;
        private int _avgHeartRate;
        private int _minHeartRate;

        private bool _isActionEnabled = false;

        #endregion

        #region Properties

        /// <summary>
        /// WorkoutZones plus two extra rows: an empty zone item at index 0 and a threshold item at
        /// index 3.
        /// </summary>
        public List<MvxNotifyPropertyChanged> ZoneItems { get; private set; }
        /// <summary>
        /// Sorted by zone Number, highest first, which also decides which zone GetZoneType matches
        /// on a shared boundary.
        /// </summary>
        public List<RecapHeartRateZoneItemModel> WorkoutZones { get; private set; }
        /// <summary>
        /// List of points where contains beats per minute and seconds that need to be passed.
        /// </summary>
        public List<CardioRecapPointBPMItemModel> BPMHistory { get; private set; }

        public int MaxHeartRate
        {
            get { return _maxHeartRate; }
            private set { SetProperty(ref _maxHeartRate, value); }
        }

        public int AvgHeartRate
        {
            get { return _avgHeartRate; }
            private set { SetProperty(ref _avgHeartRate, value); }
        }

        public int MinHeartRate
        {
            get { return _minHeartRate; }
            private set { SetProperty(ref _minHeartRate, value); }
        }

        public bool IsActionEnabled
        {
            get { return _isActionEnabled; }
            private set { SetProperty(ref _isActionEnabled, value); }
        }

        public XStyle Caption2DarkStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 12
        };

        public XStyle Caption2ActiveStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 12
        };

        #endregion

        #region Constructor

        public CardioWorkoutRecapViewModel(
            IMvxMessenger messenger,
            IWorkoutDataManager workoutDataManager) : base(messenger, workoutDataManager)
        {
            WorkoutZones = new List<RecapHeartRateZoneItemModel>();
            ZoneItems = new List<MvxNotifyPropertyChanged>();
            BPMHistory = new List<CardioRecapPointBPMItemModel>();

            // Swaps this recap for the historical workouts list instead of pushing on top of it.
            HistoryCommand = new AlbevanCommand(() =>
            {
                NavigationService.Replace<CardioWorkoutRecapViewModel, HistoricalWorkoutsViewModel>();
            });
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the zone whose range holds the heart rate. A HighEnd of 0 counts as open-ended,
        /// and a Number of 0 maps to the first zone. When no zone matches and the rate is above
        /// zone 5's HighEnd, the result is Fifth; any other miss, such as a rate below every zone,
        /// gives First. Example: zone 5 is 170–185 and the rate is 190, so nothing matches and 190
        /// &gt; 185 gives Fifth.
        /// </summary>
        public ZoneType GetZoneType(int heartrate)
        {
            ZoneType zone = ZoneType.First;

            // Because the list runs from zone 5 downward, a boundary value such as 170 that is
            // shared by zones 4 and 5 resolves to zone 5.
            var tmp = WorkoutZones.Find(z => z.BottomEnd <= heartrate && (heartrate <= z.HighEnd || z.HighEnd == 0));
            if (tmp != null)
            {
                zone = (ZoneType)(tmp.Number == 0 ? 1 : tmp.Number);
            }
            else if (heartrate > WorkoutZones.Find(z => z.Number == 5).HighEnd)
            {
                zone = ZoneType.Fifth;
            }
            return zone;
        }

        protected override async Task<bool> InitWorkoutData()
        {
            // The base class loads UserWorkout and the activity details; a false result stops here
            // with nothing filled.
            var result = await base.InitWorkoutData();

            if (!result)
                return false;

            _workoutTemplate = WorkoutDataManager.GetZoneWorkoutTemplate(UserWorkout.WorkoutId);

            SetActivityType();

            WorkoutName = UserWorkout.Name;
            IsActionEnabled = _workoutTemplate != null;
            if (IsActionEnabled)
            {
                IsFavorited = _workoutTemplate.IsFavorite;
            }

            // The fill work runs on the thread pool, but it is awaited, so true is returned only
            // after the lists are ready.
            if (userWorkoutActivityDetails?.ChannelsActivity != null)
            {
                await Task.Run(() => LoadAndFillActivityInfo());
            }

            return true;
        }

        void LoadAndFillActivityInfo()
        {
            // Must run first, because both fill methods below divide by or filter on
            // totalSecondsNotRounded.
            SetTotalSeconds();

            FillLocations();
            FillZonesProperties();
            FillHeartRates();

            // The flags are set only after every fill has finished, so the view never sees partial
            // results as loaded.
            ActivityResultsLoaded = true;
            ActivityResultsLoadFailed = false;
        }

        void SetActivityType()
        {
            var activity = new WorkoutSessionTypeModel(UserWorkout.ExerciseType);
            ActivityType = string.Format("{0}: {1}", AppRes.Strings.Activity, activity.SessionType);
        }

        void FillZonesProperties()
        {
            if (userWorkoutActivityDetails?.ChannelsActivity?.Details == null)
                return;

            // Expects the details to hold a "heart-rate" entry of type HeartRateDetail.
            var detailType = (HeartRateDetail)userWorkoutActivityDetails.ChannelsActivity.Details["heart-rate"];

            // Missing statistics are shown as 0; the nullable average is truncated to an int.
            MinHeartRate = detailType.MinHeartRate ?? 0;
            AvgHeartRate = (int)(detailType.AvgHeartRate ?? 0);
            MaxHeartRate = detailType.MaxHeartRate ?? 0;

            // Each zone takes its Number from the key. Its low end is clamped to at least 0 and
            // its high end to at most 250. Its time is rounded to whole seconds, and its share of
            // the total is capped at 100. Example: 90 s in a zone out of 600 s gives 15. A zero
            // time gives 0 without dividing.
            WorkoutZones = detailType.Zones.Select(z => new RecapHeartRateZoneItemModel(
                (int)z.Key,
                Math.Max(0, z.LowHeartRate),
                Math.Min(maxBeatsPerMinute, z.HighHeartRate),
                (int)Math.Round(z.TimeInZone),
                z.TimeInZone == 0 ? 0 : Math.Min(100, z.TimeInZone / totalSecondsNotRounded * 100)
                )).OrderByDescending(z => z.Number).ToList();

            // Copied so the inserts leave WorkoutZones untouched. The header goes in first, so the
            // threshold item at 3 follows the header and the first two zones (zones 5 and 4 when
            // all are present).
            ZoneItems = new List<MvxNotifyPropertyChanged>(WorkoutZones);
            ZoneItems.Insert(0, new RecapHeartRateZoneItemModel());
            ZoneItems.Insert(3, new PrifileAnaerobicThresholdListViewModel());
            RaisePropertyChanged(() => WorkoutZones);
            RaisePropertyChanged(() => ZoneItems);

            // Raised here so the view picks up what FillLocations produced.
            RaisePropertyChanged(() => LocationsInfo);
        }

        /// <summary>
        /// Upper clamp applied to both the zone high ends and the history points.
        /// </summary>
        private static int maxBeatsPerMinute = 250;
        /// <summary>
        /// Point count above which the history is averaged down.
        /// </summary>
        private static int maxAmountOfPoints = 80;

        void FillHeartRates()
        {
            var channels = userWorkoutActivityDetails?.ChannelsActivity?.Channels;
            if (channels == null)
                return;

            // Events past the total time are dropped, and the rest are sorted by offset so that
            // downsampling averages neighbouring samples.
            var hrEvents = channels["heart-rate"].Events.Select(e => (HeartRateChannelEvent)e)
                                  .Where(e => e.Offset <= totalSecondsNotRounded)
                                  .OrderBy(e => e.Offset).ToList();

            if (hrEvents.Count > maxAmountOfPoints)
            {
                hrEvents = ReducePointsToMaxLimit(hrEvents);
            }

            // Offsets are truncated to whole seconds and the rate is clamped to 0–250.
            BPMHistory = hrEvents.Select(e => new CardioRecapPointBPMItemModel(
               (int)e.Offset,
               Math.Min(maxBeatsPerMinute, Math.Max(0, e.BeatsPerMinute)))).ToList();
            RaisePropertyChanged(() => BPMHistory);
        }

        /// <summary>
        /// Averages consecutive runs of events. With integer division, 200 events give divideBy 2.
        /// The pre-incremented position runs from 1 to 200, so key 0 holds only the first event,
        /// key 100 only the last, and the result has 101 points.
        /// </summary>
        private List<HeartRateChannelEvent> ReducePointsToMaxLimit(List<HeartRateChannelEvent> events)
        {
            int divideBy = events.Count / maxAmountOfPoints;
            int position = 0;

            // For each group, the offset average is rounded and the beats average is truncated.
            return events.GroupBy(e => ++position / divideBy).ToList().Select(e =>
                new HeartRateChannelEvent
                {
                    Offset = (uint)Math.Round(e.Average(i => i.Offset)),
                    BeatsPerMinute = (int)e.Average(i => i.BeatsPerMinute)
                }).ToList();
        }

        protected override void Favorite()
        {
            // Flips the flag locally, saves it on the template, then publishes a message so other
            // screens can update the same template.
            IsFavorited = !IsFavorited;
            WorkoutDataManager.FavoriteZoneWorkoutTemplate(_workoutTemplate.Id, IsFavorited);
            Messenger.Publish(new WorkoutFavoriteStatusUpdatedMessage(this, WorkoutType.Cardio, _workoutTemplate.Id, IsFavorited));
        }

        protected override void Repeat()
        {
            // Starts a new cardio workout from the same template, replacing this recap in
            // navigation.
            var parameter = new CardioWorkoutParametr
            {
                Id = _workoutTemplate.Id,
                ActivityType = -1
            };
            NavigationService.Replace<CardioWorkoutRecapViewModel, CardioWorkoutViewModel, CardioWorkoutParametr>(parameter);
        }

        #endregion
    }
}
