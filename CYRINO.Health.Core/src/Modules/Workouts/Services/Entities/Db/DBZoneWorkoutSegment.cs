/*
 * SQLite row for one segment of a zone workout template. It flattens the network segment's nested
 * target and duration into separate type and value columns. It keys on SegmentId, and its foreign
 * keys link it to both its parent workout and its parent template.
 */
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db {
    public class DBZoneWorkoutSegment {
        public DBZoneWorkoutSegment(Net.LTConnect.ZoneWorkoutSegment segment) {
            Description = segment.description;
            Action = segment.action;
            Sequence = segment.sequence;
            SegmentId = segment.id;
            TargetType = segment.target.type;
            TargetValue = segment.target.value;
            DurationType = segment.duration.type;
            DurationValue = segment.duration.value;
            // Id mirrors SegmentId, which is the primary key here.
            Id = SegmentId;
        }

        public DBZoneWorkoutSegment() {
        }

        #region Properties

        [PrimaryKey]
        public int SegmentId { get; set; }

        public int Id { get; set; }

        [ForeignKey(typeof(DBZoneWorkout))]
        public int ZoneWorkoutId { get; set; }

        [ManyToOne]
        public DBZoneWorkout ZoneWorkout { get; set; }

        [ForeignKey(typeof(DBZoneWorkoutTemplate))]
        public int ZoneWorkoutTemplateId { get; set; }

        /// <summary>
        /// With no cascade, saving or reading a segment does not save or load its template in turn.
        /// </summary>
        [ManyToOne(CascadeOperations = CascadeOperation.None)]
        public DBZoneWorkoutTemplate ZoneTemplate { get; set; }

        public string Description { get; set; }

        public string Action { get; set; }

        public int Sequence { get; set; }

        public string TargetType { get; set; }

        public int TargetValue { get; set; }

        public string DurationType { get; set; }

        public int DurationValue { get; set; }
        #endregion
    }
}
