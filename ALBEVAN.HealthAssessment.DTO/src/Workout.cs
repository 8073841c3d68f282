/*
 * Describes a workout with display fields, content kind, length, and Default or Primary ranking.
 */
using ALBEVAN.HealthAssessment.DTO.Enums;
using System;

namespace ALBEVAN.HealthAssessment.DTO
{
    public class Workout
    {
        public string Name { get; set; }
        public string Image { get; set; }
        public ContentType Type { get; set; }
        public string Url { get; set; }
        public string Description { get; set; }
        public DurationInterval DurationInterval { get; set; }
        /// <summary>
        /// Counts DurationInterval units, so 30 with Minutes means thirty minutes.
        /// </summary>
        public int DurationValue { get; set; }
        public RecommendationType RecommendationType { get; set; }        
    }
}
