/*
 * Holds the data-only types of an exercise detail stored under the "exercise" key: durations and
 * tags as type/value pairs, and exercises that each contain their sets. CalculateFields derives
 * nothing, so every value comes from input.
 */
using System.Collections.Generic;

namespace ALBEVAN.MyPlan.ActivityUtil.Model.Detail
{
    public class ExerciseDetail : IActivityDetail
    {
        public const string KEY = "exercise";
        public string Type { get { return KEY; } }

        public int? ExerciseID { get; set; }

        public void CalculateFields(Activity activity)
        {
            
        }

        public ICollection<Duration> Durations { get; set; }
        public ICollection<Tag> Tags { get; set; }
        public ICollection<Exercise> Exercises { get; set; }
    }

    /// <summary>
    /// The Type string is free-form, and a duration's value is an integer.
    /// </summary>
    public class Duration
    {
        public string Type { get; set; }
        public int Value { get; set; }
    }

    public class Tag
    {
        public string Type { get; set; }
        public string Value { get; set; }
    }

    public class ExerciseSet
    {
        public int ExerciseId { get; set; }
        public int Reps { get; set; }
        public int Weight { get; set; }
        public bool IsCompleted { get; set; }
        public int Rest { get; set; }
    }

    /// <summary>
    /// An Exercise groups its sets under its Id, while each ExerciseSet also carries an ExerciseId
    /// of its own.
    /// </summary>
    public class Exercise
    {
        public int Id { get; set; }
        public ICollection<ExerciseSet> Sets { get; set; }
        public bool DidComplete { get; set; }
    }
}
