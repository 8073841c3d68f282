/*
 * Holds one free-text comment as a single settable string.
 */
namespace ALBEVAN.HealthAssessment.DTO
{
    public class Comment
    {
        public string Text { get; set; }
    }
}
