/*
 * Strength-workout detail stored under the "Strength-Workout" key, holding a workout id, a custom
 * flag, nested exercise details, tags and exercises. CalculateFields derives nothing, so every
 * value here comes from input rather than from channel data.
 */
using System.Collections.Generic;

namespace ALBEVAN.MyPlan.ActivityUtil.Model.Detail
{
    public class WorkoutDetail : IActivityDetail
    {
        public const string KEY = "Strength-Workout";
        public string Type { get { return KEY; } }

        public int? WorkoutId { get; set; }
        public bool? IsCustom { get; set; }

        public ICollection<ExerciseDetail> ExerciseDetails { get; set; }
        public ICollection<Tag> Tags { get; set; }
        public ICollection<Exercise> Exercises { get; set; }

        public WorkoutDetail GetWorkoutDetails()
        {
            return new WorkoutDetail {WorkoutId = 200005, IsCustom = false};
            
        }
        public bool SaveWorkoutDetail(WorkoutDetail objWorkoutdetail)
        { 
           return true;
        }

        public void CalculateFields(Activity activity)
        {
        }
    }
}
