/*
 * Wraps a status string and a data block that links an ssoid and a party id to two flags, all kept
 * as strings.
 */
namespace CYRINO.Health.Core.Entity.Net
{
    public class HealthScore
    {
        public string status { get; set; }

        public HealthScoreData data { get; set; }
    }

    public class HealthScoreData
    {
        public string ssoid { get; set; }
        public string party_id { get; set; }
        /// <summary>
        /// The flags are text, not bool, so callers compare string values.
        /// </summary>
        public string has_myHealthCheck { get; set; }
        public string has_myHealthScore { get; set; }
    }
}
