/*
 * Stores one recorded result for a user program goal, with its tracking, creation and modification
 * dates. It is copied from a service UserProgramGoalHistory and flagged as synchronized.
 * DBUserProgramGoal reads these rows as its GoalHistory through UserProgramGoalId.
 */
using CYRINO.ProgramService.Dto;
using SQLite;
using SQLiteNetExtensions.Attributes;
using System;

#pragma warning disable 1591
#pragma warning disable 1573

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses
{
  public class DBUserProgramGoalHistory
  {
    public DBUserProgramGoalHistory()
    {

    }
    public DBUserProgramGoalHistory(UserProgramGoalHistory goalHistory)
    {
      UserProgramGoalHistoryId = goalHistory.UserProgramGoalHistoryId;
      UserProgramGoalId = goalHistory.UserProgramGoalId;
      GoalResult = goalHistory.GoalResult;
      TrackingDate = goalHistory.TrackingDate;
      CreatedDate = goalHistory.CreatedDate;
      ModifiedDate = goalHistory.ModifiedDate;
      IsSynchronized = true;
    }
    [PrimaryKey]
    public Guid UserProgramGoalHistoryId { get; set; }

    [ForeignKey(typeof(DBUserProgramGoal))]
    public Guid UserProgramGoalId { get; set; }

    public string GoalResult { get; set; }

    /// <summary>
    /// Nullable, so an entry may carry no tracking date even though CreatedDate is non-nullable.
    /// </summary>
    public DateTime? TrackingDate { get; set; }

    public DateTime CreatedDate { get; set; }

    public DateTime? ModifiedDate { get; set; }

    public bool IsSynchronized { get; set; }
  }
}
