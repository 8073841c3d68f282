/*
 * Models a recorded workout session and its derived statistics. A session can be loaded from a
 * DBZoneUserWorkout row and written back with UpdateDbObject. While it runs it collects heart-rate
 * samples, locations and pause/resume marks. Min, max, average and the per-zone figures are
 * computed on each property read, never cached. Zone statistics divide heart rates into bands 50
 * wide and share the session's wall-clock span among the bands in proportion to their sample
 * counts. ZoneWorkoutTemplateModel supplies the planned intervals and, for a given elapsed second
 * count, finds the interval in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
    public class ZoneWorkoutSessionModel : SerializableModel, IAsyncTaskData
    {
        public string Id { get; set; }

        public WorkoutSessionType Type { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public DateTime RestTime { get; set; }

        public List<HeartRateData> Measurements { get; set; }

        public List<LocationDataModel> Locations { get; set; }

        public List<PauseResumeData> PauseResumeMarks { get; set; }

        public MetabolicProfileModel Profile { get; set; }

        public ZoneWorkoutTemplateModel WorkoutTemplate { get; set; }

        public int WorkoutTemplateId { get; set; }

        public DBZoneUserWorkout DbData { get; set; }

        public bool IsWithoutHeartRate { get; set; }

        public bool TrackRoute { get; set; }

        public bool Synced { get; set; }

        public string Name { get; set; }

        public string WorkoutGuidValreRix { get; set; }

        public bool IsTrainerWorkout { get; set; }

        public bool Completed { get; set; }

        /// <summary>
        /// Measurements and Locations start empty, but PauseResumeMarks stays null until assigned.
        /// </summary>
        public ZoneWorkoutSessionModel()
        {
            Measurements = new List<HeartRateData>();
            Locations = new List<LocationDataModel>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the sample lists exist before any field is
        /// copied from the row.
        /// </summary>
        public ZoneWorkoutSessionModel(DBZoneUserWorkout data) : this()
        {
            Id = data.Key;
            DbData = data;
            StartTime = data.DateStarted;
            EndTime = data.DateEnded;
            Synced = data.Synced;
            WorkoutTemplateId = data.WorkoutId;
            TrackRoute = data.TrackRoute;
            WorkoutGuidValreRix = data.WorkoutGuidValreRix;
            IsTrainerWorkout = data.IsTrainerWorkout;

            WorkoutSessionType sessionType;
            // If ExerciseType does not parse, Type keeps its default value, and TypeModel then
            // reports that default type.
            if (System.Enum.TryParse(data.ExerciseType, out sessionType))
                Type = sessionType;

            if (data.Workout != null)
            {
                var workoutModel = new ZoneWorkoutModel(data.Workout);
                // The whole workout is converted only to pick the template whose Id equals
                // WorkoutTemplateId. If none matches, Find returns null and WorkoutTemplate stays
                // null.
                WorkoutTemplate = workoutModel.WorkoutTemplates.Find(wt => wt.Id == WorkoutTemplateId);
            }

            if (data.MethabolicProfile != null)
                Profile = new MetabolicProfileModel(data.MethabolicProfile);
        }

        /// <summary>
        /// Copies the session fields back onto the given row, changing it in place and returning
        /// the same instance. A missing profile or template writes a null key. Type is stored by
        /// name, so the value round-trips through the TryParse in the loading constructor.
        /// </summary>
        public DBZoneUserWorkout UpdateDbObject(DBZoneUserWorkout data)
        {
            data.DateStarted = StartTime;
            data.DateEnded = EndTime;
            data.Synced = Synced;
            data.MetabolicProfileKey = Profile?.DBKey;
            data.WorkoutId = WorkoutTemplateId;
            data.WorkoutKey = WorkoutTemplate?.WorkoutDBKey;
            data.ExerciseType = Type.ToString();
            data.TrackRoute = TrackRoute;
            return data;
        }

        /// <summary>
        /// Computed on each read, so every access returns a new instance from GetByType.
        /// </summary>
        public WorkoutSessionTypeModel TypeModel => WorkoutSessionTypeModel.GetByType(Type);

        public int MinHeartRate
        {
            get
            {
                // An empty or null sample list gives 0 rather than letting Min throw on an empty
                // sequence.
                if (Measurements == null || Measurements.Count == 0)
                    return 0;

                return Measurements.Min(m => m.Rate);
            }
        }

        public int MaxHeartRate
        {
            get
            {
                if (Measurements == null || Measurements.Count == 0)
                    return 0;

                return Measurements.Max(m => m.Rate);
            }
        }

        /// <summary>
        /// Returns the most recent location, or a new empty LocationDataModel when none has been
        /// recorded.
        /// </summary>
        LocationDataModel CurrentPosition
        {
            get
            {
                if (Locations.Count > 0)
                {
                    return Locations[Locations.Count - 1];
                }
                else
                {
                    return new LocationDataModel();
                }
            }
        }

        /// <summary>
        /// Returns the latest sample, or a default struct with Rate 0 when no samples exist.
        /// </summary>
        public HeartRateData CurrentHeartRate
        {
            get
            {
                if (Measurements.Count > 0)
                {
                    return Measurements[Measurements.Count - 1];
                }
                else
                {
                    return new HeartRateData();
                }
            }
        }

        public double AvgHeartRate
        {
            get
            {
                if (Measurements == null || Measurements.Count == 0)
                    return 0;

                // The sum is divided as a float, and Math.Round then rounds half to even by
                // default. For example, rates 60 and 61 give 60.5, which rounds to 60.
                return Math.Round((float)Measurements.Sum(m => m.Rate) / Measurements.Count);
            }
        }

        public List<ZoneStatsModel> TopZones
        {
            get
            {
                var topZones = new List<ZoneStatsModel>();
                // Indexes 4 and 3 give "ZONE 5" followed by "ZONE 4", highest first.
                for (int i = 4; i > 2; i--)
                {
                    topZones.Add(GetZone(i));
                }
                return topZones;
            }
        }

        public List<ZoneStatsModel> AnairobicZones
        {
            get
            {
                var anairobicZones = new List<ZoneStatsModel>();
                // Indexes 2, 1 and 0 give ZONE 3, ZONE 2 and ZONE 1, in that order.
                for (int i = 2; i > -1; i--)
                {
                    anairobicZones.Add(GetZone(i));
                }
                return anairobicZones;
            }
        }

        /// <summary>
        /// A zone index i covers heart rates greater than 50·i and at most 50·i+50. For example,
        /// index 1 covers 51 to 100, so a rate of 0 falls in no zone, and neither does any rate
        /// above 250.
        /// </summary>
        ZoneStatsModel GetZone(int index)
        {
            var zone = new ZoneStatsModel();
            zone.Lable = $"ZONE {index + 1}";
            zone.ZoneType = (ZoneType)index;
            zone.StartRange = index * 50;
            zone.EndRange = index * 50 + 50;
            var count = Measurements.Count(m => m.Rate > zone.StartRange && m.Rate <= zone.EndRange);
            // With no samples in range, TotalTime stays DateTime.MinValue and Percentage stays 0.
            if (Measurements.Count > 0 && count > 0)
            {
                // The session span is divided per sample and then multiplied by the in-range
                // count. For example, a 10-minute session with 200 samples, 50 of them in range,
                // gives 2.5 minutes of ticks counted from year 1. The division happens first, so
                // ticks can be lost to truncation.
                zone.TotalTime = new DateTime((EndTime - StartTime).Ticks / Measurements.Count * count);
                zone.Percentage = (float)count / Measurements.Count;
            }
            return zone;
        }
    }

    /// <summary>
    /// One heart-rate sample and its timestamp. The zone statistics and averages above use only
    /// Rate.
    /// </summary>
    public struct HeartRateData
    {
        public int Rate { get; set; }

        public DateTime Time { get; set; }
    }

    /// <summary>
    /// Records a pause or resume event and when it happened.
    /// </summary>
    public struct PauseResumeData
    {
        public PauseResume Event { get; set; }

        public DateTime Time { get; set; }
    }

	/// <summary>
	/// Describes a planned workout as ordered intervals. Duration is derived from those intervals
	/// whenever they are present, and GetCurrentZone finds the interval in progress at a given
	/// elapsed time.
	/// </summary>
	public class ZoneWorkoutTemplateModel : SerializableModel, IAsyncTaskData
    {
        public int Id { get; set; }
        public string WorkoutDBKey { get; set; }
        public bool IsTrainerWorkout { get; set; }
        public string WorkoutGuidValreRix { get; set; }

        List<ZoneIntervalModel> _intervals;
        /// <summary>
        /// Used only while _intervals is null, because the Duration getter otherwise sums the
        /// intervals instead.
        /// </summary>
        int _duration;

        public ZoneWorkoutTemplateModel()
        {
			
		}

		public ZoneWorkoutTemplateModel(DBZoneWorkoutTemplate dbModel, string workoutDbKey, WorkoutExerciseType type)
		{
            Id = dbModel.Id;
            _intervals = dbModel.Segments.Select(r => new ZoneIntervalModel(r)).ToList();
            // Because _intervals is already set, this stored value is hidden by the Duration
            // getter. An empty segment list makes Duration 0.
            Duration = dbModel.Duration;
            WorkoutDBKey = workoutDbKey;
            Type = type;
            Description = dbModel.Description;
            Name = dbModel.Name;
            WorkoutName = dbModel.WorkoutName;
            WorkoutGuidValreRix = dbModel.WorkoutGuidValreRix;
        }

		/// <summary>
		/// Walks the intervals keeping a running end time and returns the first interval whose end
		/// is at or after timeElapsed. For durations 60 and 120, elapsed times 0 to 60 give the
		/// first interval, 61 to 180 the second, and 181 or null intervals give null.
		/// </summary>
		public ZoneIntervalModel GetCurrentZone(int timeElapsed)
		{
            ZoneIntervalModel result = null;
			if (_intervals != null)
			{
				int total = 0;
				foreach (var interval in _intervals)
				{
					total += interval.Duration;
					// The comparison is inclusive, so the exact boundary second still belongs to
					// the earlier interval.
					if (timeElapsed <= total)
					{
						result = interval;
						break;
					}
				}
			}

            return result;

		}

        public WorkoutExerciseType Type { get; set; }

        public int Duration
        {
            get
            {
                int result = _duration;
                // For example, intervals of 60 and 120 give 180, whatever value the setter stored.
                if (_intervals != null)
                    result = _intervals.Sum(i => i.Duration);
                return result;
            }
            set
            {
                _duration = value;
            }
        }

        public List<ZoneIntervalModel> Intervals {
            get
            {
                return _intervals;
            }
            set
            {
                _intervals = value;
            }
        }

        public string Description { get; set; }

        public string Name { get; set; }

        public string WorkoutName { get; set; }

        public string DurationString
        {
            get
            {
                // Duration is used as seconds, and the minutes are truncated, so 150 gives "2min"
                // and 59 gives "0min".
                var time = new System.TimeSpan(0,0,Duration);
                return ((int)time.TotalMinutes) + "min";
            }
        }
    }
}
