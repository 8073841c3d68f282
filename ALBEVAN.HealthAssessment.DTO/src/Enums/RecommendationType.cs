/*
 * Marks a workout as a Default recommendation, the zero value, or Primary.
 */
namespace ALBEVAN.HealthAssessment.DTO.Enums
{
    public enum RecommendationType
    {
        Default,
        Primary
    }
}
