/*
 * Progression modes numbered from one, so a default value matches no member.
 */
namespace CYRINO.ProgramService.Dto
{
    public enum ProgramProgressions
    {
        All = 1,
        TimeLapse = 2,
        DateSpecific = 3,
        SessionComplete = 4,
        SessionGroupComplete = 5
    }
}
