/*
 * Copies a database measurement row into a read-only model behind IMeasurementModel, keeping its
 * name, type, instructions location, dates and optional sort order.
 */
using System;

using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;

using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
    public class MeasurementModel : IMeasurementModel
    {
        public string Name { get; }

        public MeasurementType MeasurementType { get; }

        public string MeasurementInstructionsLocation { get; }

        public DateTime CreatedDate { get; }

        public DateTime? ModifiedDate { get; }

        public int? OrderBy { get; }

        public MeasurementModel(DBMeasurement measurement)
        {
            // The row is read without a null check, so callers must pass a non-null measurement;
            // unlike the other models here, there is no default fallback.
            Name = measurement.Name;
            MeasurementType = measurement.MeasurementType;
            MeasurementInstructionsLocation = measurement.MeasurementInstructionsLocation;
            CreatedDate = measurement.CreatedDate;
            ModifiedDate = measurement.ModifiedDate;
            OrderBy = measurement.OrderBy;
        }
    }
}
