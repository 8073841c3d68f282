/*
 * Maps the table named DBUserMeasure, whose key is an integer rather than a Guid, and is marked
 * obsolete. It keeps that table's rows readable apart from DBUserMeasure, which maps the table
 * UserMeasure.
 */
using CYRINO.ProgramService.Dto;
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
  [Obsolete]
  [Table ("DBUserMeasure")]
  public class OldDBUserMeasure
  {
    [PrimaryKey]
    public int UserMeasureId { get; set; }

    [ForeignKey(typeof(DBUserProgramStatus))]
    public Guid UserProgramStatusId { get; set; }

    public MeasurementType MeasurementType { get; set; }

    public decimal MeasureValue { get; set; }

    public DateTime MeasureDate { get; set; }

    public bool Certified { get; set; }

    public bool Active { get; set; }

    public bool IsSynchronized { get; set; }
  }
}
