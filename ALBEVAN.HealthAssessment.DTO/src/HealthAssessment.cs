/*
 * Identifies a health assessment solely by a settable Guid.
 */
using System;

namespace ALBEVAN.HealthAssessment.DTO
{
    public class HealthAssessment
    {
        public Guid HealthAssessmentId { get; set; }
        public HealthAssessment(){}
    }
}
