using ALBEVAN.HealthAssessment.DTO.Enums;

namespace ALBEVAN.HealthAssessment.DTO
{
    /// <summary>
    /// An article suggested by a recommendation, with its reading duration.
    /// </summary>
    public class Article
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public DurationInterval DurationInterval { get; set; }
        /// <summary>
        /// A count in the unit given by DurationInterval.
        /// </summary>
        public int DurationValue { get; set; }
    }
}
