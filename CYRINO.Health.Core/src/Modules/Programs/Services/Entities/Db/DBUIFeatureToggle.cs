/*
 * Stores four UI switches for one program: running history, program goals, session-group goals and
 * measurements. Setting ProgramId also writes FeatureToggleId, which ties the key to the program
 * and allows at most one toggle row per program.
 */
using CYRINO.ProgramService.Dto;
using SQLite;
using SQLiteNetExtensions.Attributes;
using System;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
  public class DBUIFeatureToggle
  {
    private Guid _programId;

    public DBUIFeatureToggle()
    {

    }

    /// <summary>
    /// Copies only the four flags; ProgramId, and with it the key, stay at their defaults until
    /// ProgramId is set.
    /// </summary>
    public DBUIFeatureToggle(UIFeatureToggle netFeatureToggle)
    {
      HasProgramGoals = netFeatureToggle.HasProgramGoals;
      HasSessionGroupGoals = netFeatureToggle.HasSessionGroupGoals;
      HasMeasurements = netFeatureToggle.HasMeasurements;
      ShowRunningHistory = netFeatureToggle.ShowRunningHistory;
    }

    [PrimaryKey]
    public Guid FeatureToggleId { get; set; }

    [ForeignKey(typeof(DBProgram))]
    public Guid ProgramId
    {
      get { return _programId; }
      // Mirrors the value into the primary key, so setting ProgramId to a program's id makes
      // FeatureToggleId that same id.
      set
      {
        _programId = value;
        FeatureToggleId = value;
      }
    }

    public bool ShowRunningHistory { get; set; }

    public bool HasProgramGoals { get; set; }

    public bool HasSessionGroupGoals { get; set; }

    public bool HasMeasurements { get; set; }
  }
}
