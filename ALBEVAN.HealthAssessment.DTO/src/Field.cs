using ALBEVAN.HealthAssessment.DTO.Enums;
using System.Collections.Generic;

namespace ALBEVAN.HealthAssessment.DTO
{
    /// <summary>
    /// One field of a form or a submission; Value holds the answers keyed by their text.
    /// </summary>
    public class Field
    {
        public int Id { get; set; }
        public string Category { get; set; }
        public string Label { get; set; }
        public FieldType Type { get; set; }
        public IDictionary<string, object> Value { get; set; }
        public IEnumerable<Comment> Comments { get; set; }
    }
}
