/*
 * SQLite row per party, keyed by PartyId, owning that party's DBUserGoal rows with cascading
 * operations.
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
    public class DBMemberGoalsState
    {
        [PrimaryKey]
        public int PartyId { get; set; }

        /// <summary>
        /// Starts at DateTime.MinValue, so a state that was never refreshed compares older than any
        /// real timestamp.
        /// </summary>
        public DateTime LastUpdated { get; set; } = DateTime.MinValue;

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<DBUserGoal> UserGoals { get; set; } = new List<DBUserGoal>();
    }
}
