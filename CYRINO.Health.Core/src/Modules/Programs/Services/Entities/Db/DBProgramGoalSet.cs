/*
 * Stores a goal set defined at program level as a local SQLite row, with its category, required
 * flag, goal and reason text, and dates. It is copied field by field from a service
 * ProgramGoalSet, ProgramId included, and links to its program through that key.
 */
using CYRINO.ProgramService.Dto;
using SQLite;
using SQLiteNetExtensions.Attributes;
using System;

#pragma warning disable 1591
#pragma warning disable 1573

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
  public class DBProgramGoalSet
  {
    public DBProgramGoalSet()
    {
    }

    public DBProgramGoalSet(ProgramGoalSet goalSet)
    {
      ProgramGoalSetId = goalSet.ProgramGoalSetId;
      ProgramId = goalSet.ProgramId;
      ProgramGoalCategory = goalSet.ProgramGoalCategory;
      IsRequired = goalSet.IsRequired;
      GoalText = goalSet.GoalText;
      ReasonText = goalSet.ReasonText;
      InactiveDate = goalSet.InactiveDate;
      CreatedDate = goalSet.CreatedDate;
      ModifiedDate = goalSet.ModifiedDate;
    }

    [PrimaryKey]
    public Guid ProgramGoalSetId { get; set; }

    [ForeignKey(typeof(DBProgram))]
    public Guid ProgramId { get; set; }

    public string ProgramGoalCategory { get; set; }

    /// <summary>
    /// Because this flag is nullable, a missing value stays null rather than false; the
    /// session-group goal set stores a plain bool instead.
    /// </summary>
    public bool? IsRequired { get; set; }

    public string GoalText { get; set; }

    public string ReasonText { get; set; }

    public DateTime? InactiveDate { get; set; }

    public DateTime CreatedDate { get; set; }

    public DateTime? ModifiedDate { get; set; }
  }
}
