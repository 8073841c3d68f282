/*
 * Holds the exercise list for the exercises tab. It builds one item model per exercise, marking an
 * exercise completed when any session of the started user workout has a completed entry for it.
 * The header shows either the exercise count or the completed count over the total. SetLoadedData
 * must run first, because SetExercisesItems iterates _exercises. SetWorkoutIsStarted swaps in a
 * record holding only the new key and rebuilds the items.
 */
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength
{
    public class StrengthWorkoutTabExercisesViewModel : AlbevanViewModel, IDataSourceViewModel
    {
        public StrengthWorkoutTabExercisesViewModel(IMvxMessenger messenger)
        {
            _messenger = messenger;
        }

        private int _workoutId;
        private DBUserWorkout _userWorkout;
        private List<DBExercise> _exercises;

        private readonly IMvxMessenger _messenger;
        private readonly MvxSubscriptionToken _onWorkoutIsStartedSubscriptionToken;
        
        /// <summary>
        /// Starts empty, so the parent's TrueForAll and lookups work before data is loaded.
        /// </summary>
        public List<StrengthWorkoutExerciseItemModel> ExercisesItems { get; private set; } = new List<StrengthWorkoutExerciseItemModel>();
        public string HeaderText { get; private set; } = "Exercises";

        /// <summary>
        /// Set models with data loaded if exists, otherwise null
        /// </summary>
        /// <param name="userWorkout">The user workout started. Can be null if the workout is not started yet.</param>
        /// <param name="exercises">The list of exercises to be done</param>
        public void SetLoadedData(int workoutId, DBUserWorkout userWorkout, List<DBExercise> exercises)
        {
            _workoutId = workoutId;
            _userWorkout = userWorkout;
            _exercises = exercises;

            SetExercisesItems();
            RaisePropertyChanged(() => ExercisesItems);
        }

        private void SetExercisesItems()
        {
            // Example: 5 exercises with no user workout gives "5 Exercises"; with
            // ExercisesCompletedCount 2 it gives "2/5 Exercises".
            HeaderText = _userWorkout == null 
                ? $"{_exercises.Count} Exercises"
                : $"{_userWorkout.ExercisesCompletedCount}/{_exercises.Count} Exercises";
            RaisePropertyChanged(() => HeaderText);

            var listOfUserWorkoutExercisesWithDidComplete = _userWorkout?.Sessions.Select(s => s.UserWorkoutExercises);
            // With no user workout the sequence becomes empty, so the Any check below is false and
            // every item starts not completed.
            listOfUserWorkoutExercisesWithDidComplete = listOfUserWorkoutExercisesWithDidComplete ?? new List<DBUserWorkoutExercise>[0];
            
            List<(DBExercise exercise, bool DidComplete)> exercises = new List<(DBExercise exercise, bool DidComplete)>();
            exercises.Clear();

            foreach (var exercise in _exercises)
            {
                // An exercise counts as completed if any session holds an entry with its id and
                // the complete flag set.
                bool didComplete = listOfUserWorkoutExercisesWithDidComplete.Any(e => e.Any(e2 => e2.ExerciseId == exercise.Id && e2.UserwWorkoutExerciseComplete));
                exercises.Add((exercise, didComplete));
            }

            // Each item receives a weak reference to this tab and the user-workout key, which is
            // null when the workout is not started.
            ExercisesItems = exercises.Select(e => new StrengthWorkoutExerciseItemModel((this as StrengthWorkoutTabExercisesViewModel).GetWeakReference(), _messenger, e.exercise, _workoutId, _userWorkout?.Key, e.DidComplete)).ToList();
        }

        public void SetWorkoutIsStarted(string userWorkoutKey)
        {
            // Only Key is filled in on the new record; the rebuilt items carry that key and so
            // accept completion messages for it.
            _userWorkout = new DBUserWorkout {Key = userWorkoutKey};
            SetExercisesItems();
            RaisePropertyChanged(() => ExercisesItems);
        }
    }
}
