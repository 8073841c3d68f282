/*
 * Links a measurement identifier and name to an optional sort position.
 */
using System;

namespace CYRINO.ProgramService.Dto.Admin
{
    public class ProgramMeasure
    {
        public Guid MeasurementId { get; set; }

        public string Name { get; set; }

        public int? Orderby { get; set; }
    }
}
