/*
 * Network step with an order, title and description. DBStep keys on the exercise id and Order, not
 * on Id.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Training
{
    public class Step
    {
        public Step()
        {
        }

        public int Id { get; set; }

        public int Order { get; set; }

        public string Title { get; set; }

        
        public string Description { get; set; }
    }
}
