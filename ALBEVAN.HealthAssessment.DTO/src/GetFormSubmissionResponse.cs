/*
 * Reuses the Submission shape under a response name, adding no members.
 */
namespace ALBEVAN.HealthAssessment.DTO
{    
    public class GetFormSubmissionResponse : Submission { }
}
