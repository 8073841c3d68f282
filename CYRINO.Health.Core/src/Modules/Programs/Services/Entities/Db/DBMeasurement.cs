/*
 * Stores one measurement a program defines, such as its type, instructions location and sort
 * order, as a local SQLite row. The row is built from a service ProgramMeasurement or by
 * sqlite-net, and ProgramId links it to its program.
 */
using System;
using CYRINO.ProgramService.Dto;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
  public class DBMeasurement
  {
    /// <summary>
    /// ProgramId is not copied from the measurement, so it stays at its default until the caller
    /// sets it.
    /// </summary>
    public DBMeasurement(ProgramMeasurement measurement)
    {
      MeasurementId = measurement.MeasurementId;
      Name = measurement.Name;
      MeasurementType = measurement.MeasurementType;
      MeasurementInstructionsLocation = measurement.MeasurementInstructionsLocation;
      CreatedDate = measurement.CreatedDate;
      ModifiedDate = measurement.ModifiedDate;
      OrderBy = measurement.OrderBy;
    }

    public DBMeasurement()
    {
    }

    [PrimaryKey]
    public Guid MeasurementId { get; set; }
    
    [ForeignKey(typeof(DBProgram))]
    public Guid ProgramId { get; set; }

    public string Name { get; set; }

    public MeasurementType MeasurementType { get; set; }

    public string MeasurementInstructionsLocation { get; set; }

    public DateTime CreatedDate { get; set; }

    public DateTime? ModifiedDate { get; set; }

    public int? OrderBy { get; set; }
  }
}
