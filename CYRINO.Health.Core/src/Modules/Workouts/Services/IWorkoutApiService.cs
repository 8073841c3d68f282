/*
 * Declares the asynchronous server calls for workouts, zone workouts and templates, exercises,
 * assessments and workout results. Every method takes a CancellationToken with no default and
 * returns a Task of ResponseWrapper around its payload. Callers therefore unwrap a wrapper rather
 * than receiving a bare list or value. User-scoped calls also take a partyId and an ssoid-style
 * string.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Training;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout;
using MvvmCross;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    public interface IWorkoutApiService
    {
        Task<ResponseWrapper<Entities.Net.Workout.Workout>> GetWorkoutAsync(string ssoid, int workoutId, CancellationToken token);

        Task<ResponseWrapper<List<Entities.Net.Workout.Workout>>> GetWorkoutsAsync(CancellationToken token);

        Task<ResponseWrapper<List<ZoneWorkout>>> GetZonedWorkoutsAsync(CancellationToken token);

        Task<ResponseWrapper<List<ZoneWorkoutTemplate>>> GetZoneWorkoutDetailsAsync(string ssoid,int zoneWorkoutId, CancellationToken token);

        Task<ResponseWrapper<Exercise>> GetExerciseAsync(int exerciseId, CancellationToken token);

        Task<ResponseWrapper<List<Exercise>>> GetAllExercisesAsync(CancellationToken token);

        /// <summary>
        /// Also takes a DateTime alongside partyId and ssoid.
        /// </summary>
        Task<ResponseWrapper<List<ZoneWorkout>>> GetZoneUserWorkoutsAsync(int partyId, System.DateTime date, string ssoid, CancellationToken token);

        /// <summary>
        /// partyId is a string here, while the result calls and GetZoneUserWorkoutsAsync take it as
        /// an int.
        /// </summary>
        Task<ResponseWrapper<List<MetabolicProfile>>> GetAssessmentsAsync(string partyId, string ssoid, CancellationToken token);

        Task<ResponseWrapper<List<WorkoutResults>>> DownloadWorkoutResultsAsync(int partyId, string ssoid, CancellationToken token);

        /// <summary>
        /// Returns the activity as a string payload rather than a typed entity.
        /// </summary>
        Task<ResponseWrapper<string>> DownloadWorkoutActivityAsync(string resultKey, int partyId, string ssoid, CancellationToken token);

        /// <summary>
        /// The result is sent as a JSON string, and a string comes back.
        /// </summary>
        Task<ResponseWrapper<string>> UploadWorkoutResultsAsync(string resultJson, int partyId, string ssoid, CancellationToken token);

        Task<ResponseWrapper<bool>> UpdateWorkoutResultAsync(string resultKey, string commentsJson, int partyId, string ssoid, CancellationToken token);

        /// <summary>
        /// Puts partyId first and spells the parameter ssoId, unlike the other upload and update
        /// calls, where partyId follows the key or JSON.
        /// </summary>
        Task<ResponseWrapper<object>> UploadWorkoutResultValrerixAsync(int partyId, string resultJson, string workoutId, string ssoId, CancellationToken token);
    }
}
