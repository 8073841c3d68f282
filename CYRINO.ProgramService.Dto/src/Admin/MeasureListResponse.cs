/*
 * Pairs a measure's identifier with its name for list output.
 */
using System;

namespace CYRINO.ProgramService.Dto.Admin
{
    public class MeasureListResponse
    {
        public Guid MeasureId { get; set; }
        public string Name { get; set; }
    }
}
