/*
 * Names ascending and descending order; an unset value means ascending.
 */
namespace ALBEVAN.HealthAssessment.DTO.Enums
{
    public enum SortDirection
    {
        ASC,
        DESC
    }
}
