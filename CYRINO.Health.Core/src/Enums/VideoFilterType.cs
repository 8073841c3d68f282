/*
 * Video filter kinds. None has no Display label; the others hold labels such as "Difficulty" for
 * ExperienceLevel.
 */
namespace CYRINO.Health.Core.Enums
{
    public enum VideoFilterType
    {
        None,
        [Display("Category", "")]
        HealthFitness,
        [Display("Duration", "")]
        Duration,
        [Display("Difficulty", "")]
        ExperienceLevel,
        [Display("Instructor", "")]
        Instructor
    }
}
