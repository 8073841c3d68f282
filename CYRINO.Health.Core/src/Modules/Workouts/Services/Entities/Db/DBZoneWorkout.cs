/*
 * Maps a network ZoneWorkout into a SQLite row and builds its child template and segment rows,
 * linking each child to this parent by object and by id. The constructor's order matters. Name
 * must be set before IsFreeflow is checked, and Id before the children are built, because both the
 * strip step and the children's ZoneWorkoutId read them. The whole network object is also stored
 * as JSON in NetData and deserialized again on demand.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db {
    public class DBZoneWorkout {
        public DBZoneWorkout(Net.LTConnect.ZoneWorkout workout, bool isTrainerWorkout = false) {
            Id = workout.id;
            Name = workout.alt_name;
            Description = workout.description;
            // The flag is read from the unstripped name. Stripping "60 Minutes" leaves "Freeflow"
            // in place, so IsFreeflow stays true when the templates are built.
            if(IsFreeflow) {
                Name = StripDuration(Name);
                Description = StripDuration(Description);
            }
            Sequence = workout.sequence;
            Workouts = GetZoneTemplatesForWorkout(workout, isTrainerWorkout);

            ZoneWorkoutKey = workout.id.ToString();
            IsTrainerWorkout = isTrainerWorkout;

            SetNetModel(workout);
        }

        /// <summary>
        /// Parameterless constructor used when rows are loaded from the database.
        /// </summary>
        public DBZoneWorkout() {
        }

        #region Properties
        /// <summary>
        /// Cache for GetNetModel; it is a field, so it is not a mapped column.
        /// </summary>
        private Net.LTConnect.ZoneWorkout _netModel;

        [PrimaryKey]
        public int Id { get; set; }

        public string ZoneWorkoutKey { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int Sequence { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<DBZoneWorkoutTemplate> Workouts { get; set; }

        public bool IsTrainerWorkout { get; set; }
        public string NetData { get; set; }

        public DateTime CreatedDate { get; set; }

        [Ignore]
        public bool IsFreeflow { get {
            if(String.IsNullOrEmpty(Name)) return false;
            return Name.IndexOf("Freeflow", StringComparison.CurrentCultureIgnoreCase) >= 0;
        } }
        #endregion

        #region Public methods

        /// <summary>
        /// Deserializes NetData only on the first call and reuses the cached object afterwards. The
        /// result is null when NetData is null. Changing NetData after the first call does not
        /// refresh the cache.
        /// </summary>
        public Net.LTConnect.ZoneWorkout GetNetModel() {
            if(_netModel == null && NetData != null)
                _netModel = JsonConvert.DeserializeObject<Net.LTConnect.ZoneWorkout>(NetData);
            return _netModel;
        }

        /// <summary>
        /// Keeps the cache and the stored JSON in step. Use this method instead of setting NetData
        /// directly.
        /// </summary>
        public void SetNetModel(Net.LTConnect.ZoneWorkout data) {
            _netModel = data;
            NetData = JsonConvert.SerializeObject(data);
        }

        #endregion

        #region Private methods

        private List<DBZoneWorkoutTemplate> GetZoneTemplatesForWorkout(Net.LTConnect.ZoneWorkout workout, bool isTrainerWorkout = false) {
            var result = new List<DBZoneWorkoutTemplate>();
            // Each network template becomes one DB template. Its segments are built after its
            // ZoneWorkoutId is set, and they read the template's Id, which its constructor has
            // already assigned.
            foreach(var template in workout.workouts) {
                var ztemplate = new DBZoneWorkoutTemplate(template, workout.id);
                if(IsFreeflow) {
                    ztemplate.Name = StripDuration(ztemplate.Name);
                    ztemplate.Description = StripDuration(ztemplate.Description);
                }
                ztemplate.ZoneWorkout = this;
                ztemplate.ZoneWorkoutId = Id;
                ztemplate.Segments = GetSegmentsForWorkoutTemplate(template, ztemplate);
                ztemplate.WorkoutGuidValreRix = template.workout_guid;
                ztemplate.IsTrainerWorkout = isTrainerWorkout;

                result.Add(ztemplate);
            }

            return result;
        }

        private List<DBZoneWorkoutSegment> GetSegmentsForWorkoutTemplate(Net.LTConnect.ZoneWorkoutTemplate template, DBZoneWorkoutTemplate dbTemplate) {
            var result = new List<DBZoneWorkoutSegment>();
            foreach(var segment in template.segments) {
                var dbSegment = new DBZoneWorkoutSegment(segment);
                dbSegment.ZoneWorkout = this;
                dbSegment.ZoneTemplate = dbTemplate;
                dbSegment.ZoneWorkoutId = Id;
                dbSegment.ZoneWorkoutTemplateId = dbTemplate.Id;

                result.Add(dbSegment);
            }
            return result;
        }

        /// <summary>
        /// Removes every "60 Minutes" and trims the result. For example, "60 Minutes Freeflow
        /// Workout" becomes "Freeflow Workout". Null or whitespace input returns an empty string,
        /// not null.
        /// </summary>
        private string StripDuration(string name) {
            var result = string.Empty;
            if(!string.IsNullOrWhiteSpace(name)) {
                result = name.Replace("60 Minutes", string.Empty).Trim();
            }
            return result;
        }

        #endregion
    }
}
