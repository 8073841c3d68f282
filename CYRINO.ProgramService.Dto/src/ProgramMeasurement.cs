/*
 * A measurement a program tracks, naming its MeasurementType and where its instructions live.
 * Construction assigns a new identifier and a local-time CreatedDate, and ModifiedDate stays null
 * until set.
 */
using System;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class ProgramMeasurement : IAuditInfo
    {
        public ProgramMeasurement()
        {
            MeasurementId = GuidComb.GenerateComb();
            CreatedDate = DateTime.Now;
        }

        public Guid MeasurementId { get; set; }
        public Guid ProgramId { get; set; }
        public string Name { get; set; }
        public MeasurementType MeasurementType { get; set; }
        public string MeasurementInstructionsLocation { get; set; }

        #region IAuditInfo
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        #endregion

        /// <summary>
        /// Nullable sort position, so entries that are never given one have no order value.
        /// </summary>
        public int? OrderBy { get; set; }
    }
}
