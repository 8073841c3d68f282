/*
 * Stores a goal set attached to one session group as a local SQLite row, with its category,
 * required flag, goal and reason text, and dates. It is copied field by field from a service
 * SessionGroupGoalSet and read as a child of DBSessionGroup through SessionGroupId.
 */
using CYRINO.ProgramService.Dto;
using SQLite;
using SQLiteNetExtensions.Attributes;
using System;

#pragma warning disable 1591
#pragma warning disable 1573

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
  public class DBSessionGroupGoalSet
  {
    public DBSessionGroupGoalSet()
    {
    }

    public DBSessionGroupGoalSet(SessionGroupGoalSet goalSet)
    {
      SessionGroupGoalSetId = goalSet.SessionGroupGoalSetId;
      SessionGroupId = goalSet.SessionGroupId;
      SessionGoalCategory = goalSet.SessionGoalCategory;
      IsRequired = goalSet.IsRequired;
      GoalText = goalSet.GoalText;
      ReasonText = goalSet.ReasonText;
      InactiveDate = goalSet.InactiveDate;
      CreatedDate = goalSet.CreatedDate;
      ModifiedDate = goalSet.ModifiedDate;
    }

    [PrimaryKey]
    public Guid SessionGroupGoalSetId { get; set; }

    [ForeignKey(typeof(DBSessionGroup))]
    public Guid SessionGroupId { get; set; }

    public string SessionGoalCategory { get; set; }

    /// <summary>
    /// The service value is assigned directly, so it is a plain bool there too; the program-level
    /// goal set keeps this flag nullable.
    /// </summary>
    public bool IsRequired { get; set; }

    public string GoalText { get; set; }

    public string ReasonText { get; set; }

    public DateTime? InactiveDate { get; set; }

    public DateTime CreatedDate { get; set; }

    public DateTime? ModifiedDate { get; set; }
  }
}
