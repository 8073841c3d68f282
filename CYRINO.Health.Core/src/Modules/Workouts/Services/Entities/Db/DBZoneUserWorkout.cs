/*
 * Builds a SQLite row for a user's cardio zone workout, either created locally or copied from a
 * connected-service workout. It extends DBBaseWorkout and fills inherited members such as Key,
 * Type, DateStarted, DateEnded, UserLogin and Completed. The heart rate, route, pause/resume,
 * workout and profile members are marked Ignore, so they are not stored in this row's table.
 * GetDuration computes active time from the start and end dates minus paused periods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Enums;
using SQLite;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db {
    public class DBZoneUserWorkout : DBBaseWorkout {
        #region Properties

        public string ExerciseType { get; set; }

        public string ExerciseTypeSlug { get; set; }

        public string ExerciseSegment { get; set; }

        public string ExerciseSegmentSlug { get; set; }

        public bool ShowDistance { get; set; }

        public bool HasDetail { get; set; }

        /// <summary>
        /// This is a stored value and is separate from GetDuration, which recomputes active time
        /// from the dates and pauses.
        /// </summary>
        public float Duration { get; set; }

        public double CaloriesBurned { get; set; }

        public double AvgHeartRate { get; set; }

        public double Distance { get; set; }

        public DateTime Created { get; set; }

        public DateTime Updated { get; set; }

        public bool Synced { get; set; }

        public int SportId { get; set; }

        public string WorkoutKey { get; set; }

        public string MetabolicProfileKey { get; set; }

        public bool IsTrainerWorkout { get; set; }

        public bool TrackRoute { get; set; }

        public bool WithoutCardioMonitor { get; set; }

        [Ignore]
        public List<DBHeartRateData> HeartRateData { get; set; }

        [Ignore]
        public List<DBLocationData> RouteData { get; set; }

        [Ignore]
        public List<DBPauseResumeData> PauseResumeData { get; set; }

        [Ignore]
        public DBZoneWorkout Workout { get; set; }

        [Ignore]
        public DBMetabolicProfile MethabolicProfile { get; set; }

        #endregion

        /// <summary>
        /// A record with Data 0 starts a pause; a record with any other value ends the open pause.
        /// A second pause before a resume overwrites the first start time, and a resume with no
        /// open pause is ignored. For example, 10:00 to 10:30 is 1800 seconds; pausing at 10:05 and
        /// resuming at 10:10 removes 300, giving 1500. A null or empty list gives the full span.
        /// </summary>
        public float GetDuration() {
            double duration = 0;
            if(PauseResumeData != null) {
                // getting pause/resume periods
                DateTime? pause = null;

                foreach(var data in PauseResumeData) {
                    if(data.Data == 0) {
                        pause = data.Time;
                        continue;
                    }
                    if(pause != null) {
                        duration += (data.Time - pause.Value).TotalSeconds;
                        pause = null;
                    }
                }
                // a pause that was never resumed lasts until the end
                if(pause != null) duration += (DateEnded - pause.Value).TotalSeconds;
            }

            var totalDuration = DateEnded - DateStarted;

            // The result equals totalDuration, since it is rebuilt from the same ticks.
            var result = TimeSpan.FromTicks(totalDuration.Ticks);

            // sub pause periods from total duration
            return (float)(result.TotalSeconds - duration);
        }

        /// <summary>
        /// A new local workout gets a GUID key, a Type of "Cardio" and empty collections, so
        /// samples can be added straight away.
        /// </summary>
        public DBZoneUserWorkout() {
            HeartRateData = new List<DBHeartRateData>();
            PauseResumeData = new List<DBPauseResumeData>();
            RouteData = new List<DBLocationData>();
            Key = Guid.NewGuid().ToString();
            Type = WorkoutType.Cardio.ToString();
        }

        /// <summary>
        /// Unlike the default constructor, this one leaves the collections and Type unset, so the
        /// collections stay null. GetDuration tolerates a null PauseResumeData. The imported row is
        /// marked both synced and completed.
        /// </summary>
        public DBZoneUserWorkout(Net.LTConnect.ConnectedWorkout data, string userLogin) {
            Key = data.id.ToString();
            UserLogin = userLogin;
            // DateStarted is converted to UTC. DateEnded is DateStarted plus the duration,
            // so the two are of the same kind.
            DateStarted = data.date.ToUniversalTime();
            // data.duration is added as seconds. For example, a start of 09:00 UTC with 3600 gives
            // an end of 10:00 UTC.
            DateEnded = DateStarted.AddSeconds(data.duration);
            ExerciseType = data.exercise_type;
            ExerciseTypeSlug = data.exercise_type_slug;
            ExerciseSegment = data.exercise_segment;
            ExerciseSegmentSlug = data.exercise_segment_slug;
            ShowDistance = data.show_distance;
            HasDetail = data.has_detail;
            Duration = data.duration;
            CaloriesBurned = data.calories_burned;
            AvgHeartRate = data.avg_heart_rate;
            Distance = data.distance;
            Created = data.created;
            Updated = data.updated;
            Synced = true;
            Completed = true;
        }
    }
}
