/*
 * Step row of an exercise, built from a network Step and linked to DBExercise by ExerciseId.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Training;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBStep
    {
        public DBStep(Step step, int exerciseId)
        {
            Order = step.Order;
            Title = step.Title;
            Description = step.Description;
            // The key is a hash of the exercise id and the step order, so equal pairs give equal
            // keys. Two steps with the same Order in one exercise share an Id. Step.Id from the
            // network is not used.
            Id = new { ExerciseId = exerciseId, Order = Order }.GetHashCode();
            ExerciseId = exerciseId;
        }

        public DBStep() { }

        [PrimaryKey]
        public int Id { get; set; }

        public int Order { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        [ForeignKey(typeof(DBExercise))]
        public int ExerciseId { get; set; }


        /// <summary>
        /// Inverse foreign key relationship
        /// </summary>
        [ManyToOne]
        public DBExercise Exercise { get; set; }
    }
}
