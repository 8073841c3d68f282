/*
 * Display models for the strength recap. Each exercise model keeps only the completed sets and
 * numbers them in a row, and each set becomes a labelled item with its reps and weight.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Resources;
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Strength
{
    public class StrengthExerciseRecapItemModel
    {
        public string ExerciseName { get; private set; }
        public List<StrengthExerciseRecapSetItemModel> Sets { get; private set; }

        public StrengthExerciseRecapItemModel(string name, DBUserExercise workoutUserExercise)
        {
            ExerciseName = name;
            // Numbers come from the index after filtering, so completed, skipped, completed sets
            // show as Set 1 and Set 2, not 1 and 3.
            Sets = workoutUserExercise.Sets.ToListNotNull()
                .Where(s => s.IsCompleted)
                .ToListNotNull()
                .Select((s, i) =>
                new StrengthExerciseRecapSetItemModel(i + 1, s.Reps, s.Weight))
                .ToListNotNull();
        }
    }

    public class StrengthExerciseRecapSetItemModel
    {
        public string Set { get; private set; }
        public int RepsCount { get; private set; }
        /// <summary>
        /// Holds the weight value passed in, shown beside LbsText.
        /// </summary>
        public int LbsCount { get; private set; }
        public string LbsText { get; private set; } = "lbs";
        public string RepsText { get; private set; } = "reps";

        public StrengthExerciseRecapSetItemModel(int setNumber, int reps, int lbs)
        {
            // setNumber starts at 1 and is inserted into the localized set-name format.
            Set = string.Format(AppRes.Strings.ExerciseSetNameFormat, setNumber);
            RepsCount = reps;
            LbsCount = lbs;
        }
    }
}
