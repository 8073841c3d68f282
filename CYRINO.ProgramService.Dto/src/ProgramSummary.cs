using System;

namespace CYRINO.ProgramService.Dto
{
    /// <summary>
    /// Dto for ProgramSummary
    /// </summary>
    public class ProgramSummary
    {
        /// <summary>
        /// Sets every field except Name to an empty value, so a default summary has an empty Guid,
        /// no dates and an empty Status string instead of null.
        /// </summary>
        public ProgramSummary()
        {
            Id = Guid.Empty;
            StartDate = null;
            EndDate = null;
            // Status is text here, unlike the enum on Program.
            Status = string.Empty;
        }

        /// <summary>
        /// Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Program Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// StartDate
        /// </summary>
        public DateTimeOffset? StartDate { get; set; }

        /// <summary>
        /// End date
        /// </summary>
        public DateTimeOffset? EndDate { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        public string Status { get; set; }
    }
}
