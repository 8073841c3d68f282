/*
 * SQLite row for one member goal, tied by PartyId to DBMemberGoalsState and owning its tracking
 * entries with cascade. A row built from a server UserGoalResponse starts Synced with
 * CreatedOnServer set. SyncState records a local create, complete or delete that still has to be
 * sent, and CreateRequest turns the row back into a GoalService request. Start and end dates live
 * in JSON string columns behind cached properties that are not persisted.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Newtonsoft.Json;
using SQLite;
using SQLiteNetExtensions.Attributes;

using CYRINO.GoalService.Dto.Response;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Coach.Services.Entities.Db
{
    public class DBUserGoal
    {
        /// <summary>
        /// Enum for tracking whether the UserGoal object has been synchronized with the server.
        /// </summary>
        public enum UserGoalSyncState
        {
            /// <summary>
            /// First member and so the default value: a row made by the parameterless constructor
            /// reads as synced until SyncState is set.
            /// </summary>
            Synced,
            CreatedLocally,
            CompletedLocally,
            DeletedLocally
        }

        [PrimaryKey]
        public Guid Id { get; set; }

        public UserGoalSyncState SyncState { get; set; }

        public bool IsSynced
        {
            get { return SyncState == UserGoalSyncState.Synced; }
        }

        /// <summary>
        /// Set true only by Update, so it stays false for goals built through the parameterless
        /// constructor.
        /// </summary>
        public bool CreatedOnServer { get; set; }

        [ForeignKey(typeof(DBMemberGoalsState))]
        public int PartyId { get; set; }

        public string Category { get; set; }

        private DateTimeOffset? _startDate;
        /// <summary>
        /// Not a column; SQLite stores the JSON text held in DbStartDate instead.
        /// </summary>
        [Ignore]
        public DateTimeOffset? StartDate
        {
            // Parses DbStartDate once and caches the result in _startDate. Example: a stored
            // serialized date is parsed on the first read and later reads skip parsing. A date set
            // to null is stored as the text "null", which parses back to null, so it is parsed
            // again on each read.
            get { return _startDate = _startDate ?? (DbStartDate == null ? null : JsonConvert.DeserializeObject<DateTimeOffset?>(DbStartDate)); }
            set
            {
                _startDate = value;
                DbStartDate = JsonConvert.SerializeObject(_startDate);
            }
        }
        public string DbStartDate { get; set; }

        private DateTimeOffset? _endDate;
        [Ignore]
        public DateTimeOffset? EndDate
        {
            // Same cache-then-column scheme as StartDate, over DbEndDate.
            get { return _endDate = _endDate ?? (DbEndDate == null ? null : JsonConvert.DeserializeObject<DateTimeOffset?>(DbEndDate)); }
            set
            {
                _endDate = value;
                DbEndDate = JsonConvert.SerializeObject(_endDate);
            }
        }
        public string DbEndDate { get; set; }

        public Guid? ParentGoalId { get; set; }

        public DateTime DismissedDateTime { get; set; }

        public string Text { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<DBUserGoalTracking> UserGoalTrackingHistory { get; set; }

        /// <summary>
        /// The parameterless form lets SQLite create rows when loading; the tracking history starts
        /// empty instead of null.
        /// </summary>
        public DBUserGoal()
        {
            UserGoalTrackingHistory = new List<DBUserGoalTracking>();
        }

        /// <summary>
        /// Rejects a null response or an empty UserGoalId, then copies the server fields via
        /// Update. Update leaves SyncState alone, so Synced is set explicitly afterwards.
        /// </summary>
        public DBUserGoal(UserGoalResponse item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("Failed to create DBUserGoal: Net object is null.");
            }

            if (item.UserGoalId == Guid.Empty)
            {
                throw new InvalidOperationException("Failed to create UserGoal: Id of Net object is" +
                    " empty.");
            }

            Update(item);

            SyncState = UserGoalSyncState.Synced;
        }

        public CYRINO.GoalService.Dto.Request.UserGoalRequest CreateRequest()
        {
            // PartyId goes to the request constructor; TargetSystem and GoalType are always
            // Internal and Physical, whatever the goal.
            return new CYRINO.GoalService.Dto.Request.UserGoalRequest(PartyId)
            {
                Category = Category,
                GoalText = Text,
                TargetSystem = CYRINO.GoalService.Dto.Enums.TargetSystem.Internal,
                GoalType = CYRINO.GoalService.Dto.Enums.GoalType.Physical,
                StartDate = StartDate,
                EndDate = EndDate,
                ParentGoalId = ParentGoalId,
                UserGoalId = Id
            };
        }

        /// <summary>
        /// Update with a new UserGoalResponse item from the server.
        /// Does not change SyncState.
        /// </summary>
        private void Update(UserGoalResponse item)
        {
            Id = item.UserGoalId;
            PartyId = item.PartyId;
            Category = item.Category;
            StartDate = item.StartDate;
            EndDate = item.EndDate;
            Text = item.GoalText;
            ParentGoalId = item.ParentGoalId;
            CreatedOnServer = true;
            // Replaces the whole tracking list and gives each entry item.UserGoalId as its foreign
            // key. GoalTrackingHistory must be non-null, and an entry with an empty id throws from
            // DBUserGoalTracking, aborting the update.
            UserGoalTrackingHistory = item.GoalTrackingHistory
                .Select(x => new DBUserGoalTracking(x, item.UserGoalId)).ToList();
        }
    }
}
