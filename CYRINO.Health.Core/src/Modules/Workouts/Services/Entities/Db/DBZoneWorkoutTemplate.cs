/*
 * SQLite row for one template of a zone workout. Its Id is chosen by configuration: in QA it is
 * the server's id, and otherwise it comes from a fixed name-to-id table. WorkoutName builds the
 * display name from the parent workout, so ZoneWorkout must be loaded before WorkoutName is read.
 */
using System;
using System.Collections.Generic;
using SQLite;
using SQLiteNetExtensions.Attributes;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db {
    public class DBZoneWorkoutTemplate {
        public DBZoneWorkoutTemplate(Net.LTConnect.ZoneWorkoutTemplate template, int workoutId) {
            // Outside the QA configuration, a template whose name is not in the table makes the
            // constructor throw.
            Id = AppSettings.AppConfiguration != CYRINO.Health.Core.Enums.Configurations.QA ? GetFixedId_Hack(template) : template.id;
            Name = template.name;
            Description = template.description;
            Duration = template.duration;
            Sequence = template.sequence;
            ZoneWorkoutId = workoutId;
        }

        private static Dictionary<string, int> _prodIds { get; } = new Dictionary<string, int> {
            {"30 Minutes Base Z1-Z2", 1},
            {"45 Minutes Base Z1-Z2", 3},
            {"60 Minutes Base Z1-Z2", 5},
            {"30 Minutes Intervals Z1,Z3", 9},
            {"44 Minutes Intervals Z1,Z3", 11},
            {"58 Minutes Intervals Z1,Z3", 13},
            {"20 Minutes Peak Performance Intervals Z1,Z4", 15},
            {"30 Minutes Peak Performance Intervals Z1,Z4", 17},
            {"38 Minutes Peak Performance Intervals Z1,Z4", 19},
            {"60 Minutes Freeflow Workout", 21}
        };

        private int GetFixedId_Hack(Net.LTConnect.ZoneWorkoutTemplate template) {
            // The lookup needs an exact, case-sensitive match on the full name. A name that is not
            // listed is logged and then an exception is thrown. A null name makes ContainsKey
            // throw.
            if(_prodIds.ContainsKey(template.name))
                return _prodIds[template.name];
            
            Logger.Error("Workouts data has changed!");
            throw new Exception("GetFixedId_Hack failed: cardio workouts has changed on QA!!");
        }

        public DBZoneWorkoutTemplate() {
        }

        #region Properties

        [PrimaryKey]
        public int Id { get; set; }

        [ForeignKey(typeof(DBZoneWorkout))]
        public int ZoneWorkoutId { get; set; }

        [ManyToOne(CascadeOperations = CascadeOperation.CascadeRead)]
        public DBZoneWorkout ZoneWorkout { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int Duration { get; set; }

        public int Sequence { get; set; }

        public bool IsFavorite { get; set; }

        public string WorkoutGuidValreRix { get; set; }

        public bool IsTrainerWorkout { get; set; }

        public DateTime DateFavorited { get; set; }

        /// <summary>
        /// A freeflow parent gives the parent's name alone. A trainer template gives its own Name.
        /// Any other template gives the parent name plus Duration divided by 60, using integer
        /// division. For example, Duration 2700 gives "&lt;parent name&gt; 45".
        /// </summary>
        public string WorkoutName {
            get {
                if(ZoneWorkout.IsFreeflow) {
                    return ZoneWorkout.Name;
                }
                return IsTrainerWorkout ? Name : string.Format("{0} {1}", ZoneWorkout.Name, Duration / 60);
            }
        }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<DBZoneWorkoutSegment> Segments { get; set; }
        #endregion
    }
}
