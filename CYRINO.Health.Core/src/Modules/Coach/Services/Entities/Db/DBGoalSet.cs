/*
 * SQLite row for a named, categorised goal set that owns its DBGoal rows, with all operations
 * cascading to them.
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
    public class DBGoalSet
    {
        [PrimaryKey]
        public Guid Id { get; set; }

        public string Category { get; set; }

        public string Name { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<DBGoal> UserGoals { get; set; } = new List<DBGoal>();

        public DBGoalSet()
        {
        }

        public DBGoalSet(GoalSetResponse goalSet)
        {
            if (goalSet == null)
            {
                throw new ArgumentNullException("Failed to create DBGoalSet: Net object is null.");
            }

            if (goalSet.GoalSetId == Guid.Empty)
            {
                throw new InvalidOperationException("Failed to create DBGoalSet: Id of Net object is " +
                    "empty.");
            }

            Id = goalSet.GoalSetId;
            Category = goalSet.Category;
            Name = goalSet.Name;

            // Each goal is converted with this set's Id as its foreign key. A null Goals list, a
            // null goal or a goal without GoalId throws, and no set is produced.
            UserGoals = goalSet.Goals.Select(x => new DBGoal(x, Id)).ToList();
        }
    }
}
