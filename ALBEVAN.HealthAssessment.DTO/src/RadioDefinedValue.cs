/*
 * Holds a heading and its text as two settable strings.
 */
namespace ALBEVAN.HealthAssessment.DTO
{    
    public class RadioDefinedValue
    {
        public string Heading { get; set; }
        public string Text { get; set; }
    }
}
