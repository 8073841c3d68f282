/*
 * Workout data service. It queues results for upload, finds a result by local or server key for a
 * party, fetches results and training data, and records manual workouts.
 */
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Services.Workout
{
    public interface IWorkoutService
    {
        TrainingDataStateInfo DataStateInfo { get; }
        /// <summary>
        /// Takes object, so a result of any type can be queued.
        /// </summary>
        void AddWorkoutResultForUpload(object workoutResult);

        IWorkoutResult FindWorkoutResultByLocalKey(int partyId, string localKey);
        IWorkoutResult FindWorkoutResultByServerKey(int partyId, string serverKey);
        /// <summary>
        /// T must implement IWorkoutResult, and the list comes back wrapped in a ResponseWrapper.
        /// </summary>
        Task<ResponseWrapper<List<T>>> GetWorkoutResultsAsync<T>(List<string> workoutResultKeys) where T : IWorkoutResult;

        Task<bool> FetchTrainingDataAsync(CancellationToken cancellationToken = default(CancellationToken));
        int GetFreeFlowCardioWorkoutTemplateId();
        int GetWithoutCardioWorkoutTemplateId();
        /// <summary>
        /// Distance is a float, duration is in whole seconds, and a string is returned.
        /// </summary>
        string FinishManualWorkout(float distance, int durationSeconds, DateTime date, int rate, string notes);
    }
}
