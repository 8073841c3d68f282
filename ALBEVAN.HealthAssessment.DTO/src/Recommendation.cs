/*
 * Groups suggested articles and workouts; either sequence is null until assigned.
 */
using System.Collections.Generic;

namespace ALBEVAN.HealthAssessment.DTO
{    
    public class Recommendation
    {
        public IEnumerable<Article> Articles { get; set; }
        public IEnumerable<Workout> Workouts { get; set; }
    }
}
