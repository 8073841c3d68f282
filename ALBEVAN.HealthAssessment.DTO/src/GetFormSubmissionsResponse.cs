/*
 * Groups a sequence of submissions with separate Count and Pages integers set by the caller.
 */
using System.Collections.Generic;

namespace ALBEVAN.HealthAssessment.DTO
{
    public class GetFormSubmissionsResponse
    {
        public int Count { get; set; }
        public int Pages { get; set; }
        public IEnumerable<Submission> Submissions { get; set; }
    }
}
