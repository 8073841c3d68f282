/*
 * SQLite row for one tracking entry of a DBUserGoal, linked by UserGoalId. Entries built from a
 * server UserGoalTrackingResponse are marked synced, while rows made through the parameterless
 * constructor start with IsSynced false. The tracking date is kept as JSON text in DbTrackingDate
 * behind a cached property that is not persisted, the same scheme DBUserGoal uses for its dates.
 */
using System;
using CYRINO.GoalService.Dto.Response;
using Newtonsoft.Json;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Coach.Services.Entities.Db
{
    public class DBUserGoalTracking
    {
        [PrimaryKey]
        public Guid Id { get; set; }
        public bool IsSynced { get; set; }

        [ForeignKey(typeof(DBUserGoal))]
        public Guid UserGoalId { get; set; }
        public string Result { get; set; }
        public int PartyId { get; set; }

        private DateTimeOffset? _trackingDate;
        [Ignore]
        public DateTimeOffset? TrackingDate
        {
            get { return _trackingDate = _trackingDate ?? (DbTrackingDate == null ? null : JsonConvert.DeserializeObject<DateTimeOffset?>(DbTrackingDate)); }
            set
            {
                _trackingDate = value;
                DbTrackingDate = JsonConvert.SerializeObject(_trackingDate);
            }
        }
        public string DbTrackingDate { get; set; }

        public DBUserGoalTracking()
        { }

        public DBUserGoalTracking(UserGoalTrackingResponse item, Guid userGoalId)
        {
            if (item == null)
            {
                throw new ArgumentNullException("Failed to create DBUserGoalTracking: Net object is null.");
            }

            if (item.UserGoalTrackingHistoryId == Guid.Empty)
            {
                throw new InvalidOperationException("Failed to create DBUserGoalTracking: Id of Net " +
                    "object is empty.");
            }

            Id = item.UserGoalTrackingHistoryId;
            // The foreign key comes from the caller, not the response, so it always matches the
            // parent goal that builds the entry.
            UserGoalId = userGoalId;
            Result = item.GoalResult;
            PartyId = item.PartyId;
            TrackingDate = item.TrackingDate;
            IsSynced = true;
        }
    }
}
