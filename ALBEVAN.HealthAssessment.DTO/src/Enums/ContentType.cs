/*
 * Names the workout content kinds; an unset value defaults to Cardio.
 */
namespace ALBEVAN.HealthAssessment.DTO.Enums
{
    public enum ContentType
    {
        Cardio,
        Strength,
        Video
    }
}
