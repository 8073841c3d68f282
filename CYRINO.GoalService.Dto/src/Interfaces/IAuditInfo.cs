/*
 * Creation and optional modification timestamps, implemented by user goals and tracking history
 * entries.
 */
using System;

namespace CYRINO.GoalService.Dto.Interfaces
{
    public interface IAuditInfo
    {
        DateTime CreatedDate { get; set; }

        DateTime? ModifiedDate { get; set; }
    }
}
