/*
 * Detail of a connected exercise: the user, the exercise type and slug, a Json string and a
 * NetKey.
 */
using CYRINO.Health.Core.Entity.Net;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.LTConnect
{
    public class ConnectedExerciseDetail
    {
        public UserName User { get; set; }
        public string ExerciseTypeSlug { get; set; }
        public string ExerciseType { get; set; }
        public string Json { get; set; }
        public string NetKey { get; set; }

        /// <summary>
        /// User starts as an empty UserName, so it is not null after construction.
        /// </summary>
        public ConnectedExerciseDetail()
        {
            this.User = new UserName();
        }

    }
}
