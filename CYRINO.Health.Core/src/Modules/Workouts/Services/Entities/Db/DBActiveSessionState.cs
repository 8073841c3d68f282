/*
 * Keeps the timer state of a workout session as one SQLite row keyed by the session id, copied
 * from an ActiveSessionStateModel.
 */
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using SQLite;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBActiveSessionState
    {
        [PrimaryKey]
        public string WorkoutSessionId { get; set; }
        public int SecondsElapsed { get; set; }
        public bool IsPaused { get; set; }

        public DBActiveSessionState() { }
        /// <summary>
        /// model.Workout must not be null. Its Id becomes the primary key, so each workout has at
        /// most one stored state row.
        /// </summary>
        public DBActiveSessionState(ActiveSessionStateModel model)
        {
            WorkoutSessionId = model.Workout.Id;
            SecondsElapsed = model.SecondsElapsed;
            IsPaused = model.IsPaused;
        }
    }
}
