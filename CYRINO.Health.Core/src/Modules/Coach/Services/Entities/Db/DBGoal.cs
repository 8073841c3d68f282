/*
 * SQLite row for one goal text inside a goal set, keyed by the server goal id and linked to
 * DBGoalSet through GoalSetId.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using SQLite;
using SQLiteNetExtensions.Attributes;

using CYRINO.GoalService.Dto.Response;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Coach.Services.Entities.Db
{
    public class DBGoal
    {
        [PrimaryKey]
        public Guid Id { get; set; }

        [ForeignKey(typeof(DBGoalSet))]
        public Guid GoalSetId { get; set; }

        public string Text { get; set; }

        public DBGoal()
        { }

        /// <summary>
        /// Needs a non-null goal with a GoalId. The set id comes from the caller, so it matches the
        /// parent DBGoalSet, and GetValueOrDefault cannot fall back to its default because null was
        /// already rejected.
        /// </summary>
        public DBGoal(GoalResponse goal, Guid goalSetId)
        {
            if (goal == null)
            {
                throw new ArgumentNullException("Failed to create DBGoal: Net object is null.");
            }

            if (goal.GoalId == null)
            {
                throw new InvalidOperationException("Failed to create DBGoal: Id is null.");
            }

            Id = goal.GoalId.GetValueOrDefault();
            GoalSetId = goalSetId;
            Text = goal.GoalText;
        }
    }
}
