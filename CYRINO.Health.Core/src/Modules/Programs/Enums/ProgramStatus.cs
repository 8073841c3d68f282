/*
 * Program status values; the first three have no Display attribute, and Started carries the text
 * In Progress, so its display text differs from its name.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.Enums
{
    public enum ProgramStatus
    {
        Undefined,
        Free,
        Priced,
        [Display("Purchased")]
        Purchased,
        [Display("Enrolled")]
        Enrolled,
        [Display("In Progress")]
        Started,
        [Display("Cancelled")]
        Cancelled,
        [Display("Completed")]
        Completed,
        [Display("Expired")]
        Expired,
        [Display("Premium")]
        Premium
    }
}
