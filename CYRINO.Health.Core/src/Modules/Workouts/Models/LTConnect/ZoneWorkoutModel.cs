/*
 * Builds a zone workout, with its templates, from a database workout row. The row's Name chooses
 * the exercise type, and each database template becomes a ZoneWorkoutTemplateModel that receives
 * this workout's DBKey and Type. Sessions use this through their own constructor to find the
 * template matching their template id. Intervals is never set by either constructor and stays
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
    public class ZoneWorkoutModel : SerializableModel, IAsyncTaskData
    {

        public ZoneWorkoutModel()
        {
			// WorkoutTemplates starts as an empty list, so a default instance can be added to
			// without a null check.
			WorkoutTemplates = new List<ZoneWorkoutTemplateModel>();
        }

        public ZoneWorkoutModel(DBZoneWorkout model)
        {
            DBKey = model.Id.ToString();
            Description = model.Description;

            // The match is exact and case-sensitive. "base" or any other unknown name falls
            // through to Custom.
            switch (model.Name)
            {
                case "Base":
                    Type = WorkoutExerciseType.Base;
                    break;

                case "Freeflow":
                    Type = WorkoutExerciseType.Freeflow;
                    break;

                case "Interval":
                    Type = WorkoutExerciseType.Interval;
                    break;

                case "Peak":
                    Type = WorkoutExerciseType.Peak;
                    break;

                case "Relax":
                    Type = WorkoutExerciseType.Relax;
                    break;

                default:
                    Type = WorkoutExerciseType.Custom;
                    break;
            }

            // Templates are built after Type is set, so each one inherits the resolved exercise
            // type and the DBKey from the line above.
            WorkoutTemplates = model.Workouts.Select(x => new ZoneWorkoutTemplateModel(x, DBKey, Type)).ToList();
        }

        public string DBKey { get; set; }

        public WorkoutExerciseType Type { get; set; }

        public string Description { get; set; }

        public List<ZoneIntervalModel> Intervals { get; set; }

		public List<ZoneWorkoutTemplateModel> WorkoutTemplates { get; set; }
    }
}
