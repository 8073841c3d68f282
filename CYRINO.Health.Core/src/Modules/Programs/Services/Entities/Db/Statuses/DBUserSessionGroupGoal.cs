/*
 * SQLite row for a goal the user set for one session group within a program status. It links to
 * the session group, the user program status and optionally a goal set, and keeps its tracking
 * history as a cascading child list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.ProgramService.Dto;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses
{
    public class DBUserSessionGroupGoal
    {
        public DBUserSessionGroupGoal()
        {
        }

        public DBUserSessionGroupGoal(UserSessionGroupGoal sessionGroupGoal)
        {
            UserSessionGroupGoalId = sessionGroupGoal.UserSessionGroupGoalId;
            SessionGroupId = sessionGroupGoal.SessionGroupId;
            UserProgramStatusId = sessionGroupGoal.UserProgramStatusId;
            SessionGroupGoalSetId = sessionGroupGoal.SessionGroupGoalSetId;
            GoalText = sessionGroupGoal.GoalText;
            OrderBy = sessionGroupGoal.OrderBy;
            // DTO rows count as synchronized; GoalHistory is not filled here and stays null.
            IsSynchronized = true;
        }

        [PrimaryKey]
        public Guid UserSessionGroupGoalId { get; set; }

        [ForeignKey(typeof(DBSessionGroup))]
        public Guid SessionGroupId { get; set; }

        [ForeignKey(typeof(DBUserProgramStatus))]
        public Guid UserProgramStatusId { get; set; }

        /// <summary>
        /// Nullable, so a goal need not belong to a goal set.
        /// </summary>
        [ForeignKey(typeof(DBSessionGroupGoalSet))]
        public Guid? SessionGroupGoalSetId { get; set; }

        public string GoalText { get; set; }

        public int? OrderBy { get; set; }

        [OneToMany("UserSessionGroupGoalId", CascadeOperations = CascadeOperation.All)]
        public List<DBUserSessionGroupGoalHistory> GoalHistory { get; set; } 

        public bool IsSynchronized { get; set; }
    }
}
