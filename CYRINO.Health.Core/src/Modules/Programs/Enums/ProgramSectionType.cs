/*
 * Program list sections; each member's Display attribute carries its heading text, so renaming a
 * member does not alter that text.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.Enums
{
    public enum ProgramSectionType
    {
        [Display("My Programs")]
        ActivePrograms,
        [Display("Free Programs")]
        Library,
        [Display("Premium Programs")]
        PremiumLibrary,
        [Display("New Guides")]
        NewGuides,
        [Display("Health")]
        Health,
        [Display("Food")]
        Food,
        [Display("Fitness")]
        Fitness,
        [Display("Completed")]
        Completed
    }
}
