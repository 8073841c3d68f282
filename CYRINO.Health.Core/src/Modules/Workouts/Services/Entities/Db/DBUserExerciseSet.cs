/*
 * One set of a user exercise: reps, weight, rest and completion. It is linked to its
 * DBUserExercise by that row's auto-incremented Id.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBUserExerciseSet
    {
        public DBUserExerciseSet() { }

        /// <summary>
        /// Weight and IsCompleted keep their defaults of 0 and false. Rest is 0 when omitted.
        /// </summary>
        public DBUserExerciseSet(int reps, int rest = 0)
        {
            Reps = reps;
            Rest = rest;
        }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// Must equal the parent DBUserExercise.Id, not the catalogue exercise id.
        /// </summary>
        [ForeignKey(typeof(DBUserExercise))]
        public int ExerciseId { get; set; }
        [ManyToOne]
        public DBUserExercise UserExercise { get; set; }
        public int Reps { get; set; }
        public int Weight { get; set; }
        public bool IsCompleted { get; set; }
        public int Rest { get; set; }
    }
}
