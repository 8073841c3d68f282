namespace ALBEVAN.HealthAssessment.DTO
{
    /// <summary>
    /// A program suggested for a submission; Url identifies it.
    /// </summary>
    public class Program
    {
        public string Name { get; set; }
        public string Url { get; set; }
    }
}
