/*
 * Checks a strength session end to end. It starts a workout from the TrainingData catalogue, marks
 * two of its three sets done and saves each one, then finishes the session. It reads the stored
 * result back through a fresh WorkoutDbService on the same file, maps it, and builds recap items
 * whose sets must be exactly the completed ones.
 */
using System.Linq;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Strength;
using CYRINO.Health.Core.Services;
using Xunit;

namespace Core.Workouts.Tests
{
    public class StrengthWorkoutTests
    {
        [Fact]
        public void TrackedSets_AreStoredAsActivity_AndTheRecapListsOnlyCompletedSets()
        {
            using var data = new TrainingData();
            // Workout 1 in the catalogue holds push-ups with two durations and curls with one,
            // which is why the set counts checked below are 2 and 1.
            var started = data.Manager.StartWorkout(1);
            Assert.True(data.Manager.IsWorkoutStarted(1));

            // The member does the second push-up set and the curl set; the first push-up set is skipped.
            var pushUps = started.Exercises.Single(e => e.ExerciseId == 1001).Sets;
            var curls = started.Exercises.Single(e => e.ExerciseId == 1003).Sets;
            Assert.Equal(2, pushUps.Count);
            Assert.Single(curls);
            // Index 1 is the second push-up set; index 0 is never tracked, so it stays incomplete
            // and must not appear in the recap.
            Track(data, pushUps[1], reps: 9, weight: 0);
            Track(data, curls[0], reps: 8, weight: 25);
            data.Manager.FinishStrengthUserWorkout(WorkoutType.Strength);
            Assert.Null(data.Manager.GetWorkoutSessionInProgress());

            // Read back from the file through a new connection.
            var stored = new WorkoutDbService(new DbWorker(data.Path)).GetWorkoutResult(started.Key);
            Assert.False(stored.IsToServerSynced);
            var workout = data.Manager.MapStrenghtWorkoutResult(stored);
            Assert.Equal(1, workout.WorkoutId);
            Assert.True(workout.Completed);

            var recap = workout.Exercises.Select(e => new StrengthExerciseRecapItemModel(e.ExerciseId.ToString(), e)).ToList();
            // The exercise id was passed as the recap name, so each entry reads id:reps x weight;
            // sorting makes the check independent of exercise order.
            Assert.Equal(new[] { "1001:9x0", "1003:8x25" },
                recap.SelectMany(r => r.Sets.Select(s => $"{r.ExerciseName}:{s.RepsCount}x{s.LbsCount}")).OrderBy(s => s));
            Assert.All(recap, r => Assert.Single(r.Sets));
        }

        /// <summary>
        /// Marks one set done with the given reps and weight and saves it at once, so each tracked
        /// set is stored before the workout is finished.
        /// </summary>
        static void Track(TrainingData data, CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db.DBUserExerciseSet set, int reps, int weight)
        {
            set.Reps = reps;
            set.Weight = weight;
            set.IsCompleted = true;
            data.Manager.SaveUserExerciseSet(set);
        }
    }
}
