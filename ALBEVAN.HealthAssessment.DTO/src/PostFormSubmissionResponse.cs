/*
 * Reuses the Submission shape unchanged, deriving from it without adding members.
 */
namespace ALBEVAN.HealthAssessment.DTO
{
    public class PostFormSubmissionResponse : Submission
    {
    }
}
