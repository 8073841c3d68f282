/*
 * SQLite row for a workout result, either built locally or copied from a network WorkoutResults.
 * The copying constructor chains to the default one first, so every row gets a new GUID Id rather
 * than a server identifier. Two values are computed and not set: WorkoutType is derived from the
 * Type string, and Duration from the start and end dates.
 */
using System;
using SQLite;
using CYRINO.Health.Core.Enums;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db {
    public class DBWorkoutResults {
        public DBWorkoutResults() {
            Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Some values are copied under different names: Comments goes to WorkoutNotes, Rating to
        /// WorkoutRating and WorkoutName to Name. A copied row is marked as already synced to the
        /// server. IsRemoved, UserLogin and WorkoutInstanceKey stay at their defaults.
        /// </summary>
        public DBWorkoutResults(Net.Workout.WorkoutResults workout)
            : this() {
            WorkoutId = workout.WorkoutId;
            ResultKey = workout.ResultKey;
            Type = workout.Type;
            PartyId = workout.PartyId;
            IsCustom = workout.IsCustom;
            WorkoutHistoryId = workout.WorkoutHistoryId;
            DateCreated = workout.DateCreated;
            DateStarted = workout.DateStarted;
            DateEnded = workout.DateEnded;
            IsStarted = workout.IsStarted;
            Completed = workout.Completed;
            WorkoutNotes = workout.Comments;
            WorkoutRating = workout.Rating;
            Name = workout.WorkoutName;
            TrackRoute = workout.TrackRoute;
            IsToServerSynced = true;
        }

        #region Properties

        [PrimaryKey]
        public string Id { get; set; }

        public int WorkoutId { get; set; }

        public string ResultKey { get; set; }

        /// <summary>
        /// Recomputed on each read from Type, so changing Type changes this value too.
        /// </summary>
        public WorkoutType WorkoutType {
            get {
                return GetWorkoutType();
            }
        }

        public bool IsToServerSynced { get; set; }

        public string Type { get; set; }

        public int PartyId { get; set; }

        public bool IsCustom { get; set; }

        public int WorkoutHistoryId { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateStarted { get; set; }

        public DateTime DateEnded { get; set; }

        public bool IsStarted { get; set; }

        public bool IsRemoved { get; set; }

        public bool Completed { get; set; }

        public bool TrackRoute { get; set; }

        public string WorkoutGuidValreRix { get; set; }

        public string WorkoutNotes { get; set; }

        public int WorkoutRating { get; set; }

        public string WorkoutResult { get; set; }

        public string UserLogin { get; set; }

        private string _workoutInstanceKey;

        /// <summary>
        /// Each assignment, including null, is logged at debug level before the getter returns it.
        /// </summary>
        public string WorkoutInstanceKey {
            get { return _workoutInstanceKey; }
            set {
                _workoutInstanceKey = value;
                Logger.Debug(string.Format("WorkoutInstanceKey {0}", value));
            }
        }

        /// <summary>
        /// Seconds from DateStarted to DateEnded. For example, 10:00:00 to 10:45:30 gives 2730. The
        /// value is negative if DateEnded is earlier than DateStarted.
        /// </summary>
        public double Duration {
            get {
                return DateEnded.Subtract(DateStarted).TotalSeconds;
            }
        }

        public string Name { get; set; }

        #endregion

        #region Private methods

        /// <summary>
        /// Type must be non-null because ToLower is called on it directly. The match ignores case,
        /// so "Strength" and "strength-workout" both give Strength. Any text that is not listed
        /// gives None.
        /// </summary>
        private WorkoutType GetWorkoutType() {
            switch (Type.ToLower()) {
                case "strength-workout":
                case "strength":
                    return WorkoutType.Strength;
                case "cardio":
                case "heart-rate-zone-target":
                    return WorkoutType.Cardio;
                case "withouthr":
                    return WorkoutType.WithoutHR;
                default:
                    return WorkoutType.None;
            }
        }

        #endregion
    }
}
