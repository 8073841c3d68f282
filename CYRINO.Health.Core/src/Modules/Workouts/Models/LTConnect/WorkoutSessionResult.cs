/*
 * Pairs a local key and a template id with a JSON payload.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
    public class WorkoutSessionResult
    {
        public string LocalKey { get; set; }

        public int TemplateId { get; set; }

        public string Json { get; set; }
    }
}
