/*
 * Stores one measurement value a user recorded under a program status, in the table named
 * UserMeasure. Values copied from the service are flagged as synchronized, and their dates are
 * converted to UTC.
 */
using CYRINO.ProgramService.Dto;
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
  [Table("UserMeasure")]
  public class DBUserMeasure
  {
    [PrimaryKey]
    public Guid UserMeasureId { get; set; }

    [ForeignKey(typeof(DBUserProgramStatus))]
    public Guid UserProgramStatusId { get; set; }

    public MeasurementType MeasurementType { get; set; }

    public decimal MeasureValue { get; set; }

    public DateTime MeasureDate { get; set; }

    public bool Certified { get; set; }

    public bool Active { get; set; }

    public bool IsSynchronized { get; set; }

    public DBUserMeasure()
    {

    }

    /// <summary>
    /// UserProgramStatusId is not copied, so the caller must set it to link the measure to its
    /// status.
    /// </summary>
    public DBUserMeasure(UserMeasure measure)
    {
      IsSynchronized = true;
      UserMeasureId = measure.UserMeasureId;
      MeasurementType = measure.MeasurementType;
      MeasureValue = measure.MeasureValue;
      // ToUniversalTime treats an Unspecified date as local time and leaves a date that is already
      // UTC unchanged.
      MeasureDate = measure.MeasureDate.ToUniversalTime();
      Certified = measure.Certified;
      Active = measure.Active;
    }
  }
}
