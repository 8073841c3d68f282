/*
 * Declares audit timestamps: a creation date and an optional modification date.
 */
using System;

namespace ALBEVAN.MobileConfiguration.DTO.Interfaces
{
    public interface IAuditInfo
    {
        DateTime CreatedDate { get; set; }
        DateTime? ModifiedDate { get; set; }
    }
}
