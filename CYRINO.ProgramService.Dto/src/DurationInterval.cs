/*
 * Time units from Seconds to Years. They are unnumbered, so Seconds is zero and is the default.
 */
namespace CYRINO.ProgramService.Dto
{
    public enum DurationInterval
    {
        Seconds,

        Minutes,

        Hours,

        Days,

        Weeks,

        Months,

        Years
    }
}
