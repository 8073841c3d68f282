/*
 * Stores a goal a user set under a program status as a local SQLite row, with its history entries
 * as child rows. An extension method maps a row back to the service UserProgramGoal. Rows mapped
 * from the service start flagged as both synchronized and updated.
 */
using CYRINO.ProgramService.Dto;
using SQLite;
using SQLiteNetExtensions.Attributes;
using System;
using System.Collections.Generic;

#pragma warning disable 1591
#pragma warning disable 1573

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses
{
  public static class DBUserProgramGoalExtensions
  {
    /// <summary>
    /// Copies only the id, status id, goal set id, text and order, so SessionContentId, ProgramId,
    /// the flags and the history are lost on the way back.
    /// </summary>
    public static UserProgramGoal ToApiUserProgramGoal(this DBUserProgramGoal dbProgramGoal)
    {
      return new UserProgramGoal
      {
        UserProgramGoalId = dbProgramGoal.UserProgramGoalId,
        UserProgramStatusId = dbProgramGoal.UserProgramStatusId,
        ProgramGoalSetId = dbProgramGoal.ProgramGoalSetId,
        GoalText = dbProgramGoal.GoalText,
        OrderBy = dbProgramGoal.OrderBy
      };
    }
  }
  public class DBUserProgramGoal
  {
   
    public DBUserProgramGoal()
    {
    }

    /// <summary>
    /// ProgramId is not among the copied fields, so it stays at its default unless the caller sets
    /// it.
    /// </summary>
    public DBUserProgramGoal(UserProgramGoal programGoal)
    {
      UserProgramGoalId = programGoal.UserProgramGoalId;
      UserProgramStatusId = programGoal.UserProgramStatusId;
      ProgramGoalSetId = programGoal.ProgramGoalSetId;
      GoalText = programGoal.GoalText;
      OrderBy = programGoal.OrderBy;
      SessionContentId = programGoal.SessionContentId;
      IsSynchronized = true;
      IsUpdated = true;
    }

    [PrimaryKey]
    public Guid UserProgramGoalId { get; set; }

    [ForeignKey(typeof(DBUserProgramStatus))]
    public Guid UserProgramStatusId { get; set; }

    /// <summary>
    /// Nullable, so a goal need not come from a program goal set.
    /// </summary>
    [ForeignKey(typeof(DBProgramGoalSet))]
    public Guid? ProgramGoalSetId { get; set; }

    [ForeignKey(typeof(DBProgram))]
    public Guid ProgramId { get; set; }

    public Guid? SessionContentId { get; set; }

    public string GoalText { get; set; }

    public int? OrderBy { get; set; }

    [OneToMany("UserProgramGoalId", CascadeOperations = CascadeOperation.CascadeRead)]
    public List<DBUserProgramGoalHistory> GoalHistory { get; set; }

    public bool IsSynchronized { get; set; }

    public bool IsUpdated { get; set; }
  }
}
