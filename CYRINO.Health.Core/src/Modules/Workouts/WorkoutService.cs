/*
 * Connects the local workout database, the workout API, the settings store and the current member.
 * The constructor builds a WorkoutsSyncronizer over the same dependencies. It then works out how
 * fresh the training data is from a saved timestamp and hands any unsynced results to that
 * synchronizer. Result lookups read the local database first. Missing rows are downloaded and
 * empty result bodies are loaded through the synchronizer. FetchTrainingDataAsync downloads
 * exercises, workouts and zoned workouts together, stores them, and only then records the update
 * time. Manual workouts become a result row that is saved locally and queued for upload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.DB;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Training;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.Services.Workout;
using CYRINO.Mobile;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using Plugin.Connectivity;
using WorkoutResults = CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout.WorkoutResults;

namespace CYRINO.Health.Core.Modules.Workouts
{
    public class WorkoutService : IWorkoutService
    {
        public const string WorkoutLogsTag = "WorkoutLogsTag";

        readonly IWorkoutDbService _dbService;
        readonly IWorkoutApiService _apiService;
        readonly ISettingsService _settings;
        readonly IMembershipService _membershipService;

        /// <summary>
        /// Read from settings in GetTraningDataStateInfo, and replaced with the current UTC time
        /// after a fully successful FetchTrainingDataAsync.
        /// </summary>
        DateTime _lastTraningDataUpdateDateTime;
        TrainingDataStateInfo _trainingDataStateInfo;

        /// <summary>
        /// Shares the same API, database and membership services as this class; Initialize,
        /// AddWorkoutResultForUpload and SaveWorkoutResult all pass results to it.
        /// </summary>
        readonly WorkoutsSyncronizer _syncronizer;

        public TrainingDataStateInfo DataStateInfo => _trainingDataStateInfo;

        public WorkoutService(IWorkoutDbService dbService,
                              IWorkoutApiService apiService,
                              ISettingsService settings,
                              IMembershipService membershipService)
        {
            _dbService = dbService;
            _apiService = apiService;
            _settings = settings;
            _membershipService = membershipService;

            _syncronizer = new WorkoutsSyncronizer(apiService, dbService, membershipService);

            // Runs inside the constructor, so the settings read and the sync of pending results
            // happen as soon as the service is created; the dependencies must be ready by then.
            Initialize();
        }

        /// <summary>
        /// The comparison is strict, so a gap exactly equal to the threshold still counts as within
        /// range.
        /// </summary>
        static bool IsOutOfUpdateThreshold(DateTime date) => (DateTime.UtcNow - date).TotalDays > Constants.UPDATE_THRESHOLD;

        void Initialize()
        {
            _trainingDataStateInfo = GetTraningDataStateInfo();

            List<DBWorkoutResults> workoutResults = _dbService.GetNotSynchedWorkoutResults();
            // Only a null list is skipped; an empty list is still passed to Sync.
            if (workoutResults != null)
                _syncronizer.Sync(workoutResults);
        }

        public void AddWorkoutResultForUpload(object workoutResult)
        {
            // Any argument that is not a DBWorkoutResults is ignored without error.
            if (workoutResult is DBWorkoutResults results)
                _syncronizer.Sync(new List<DBWorkoutResults> { results });
        }

        public IWorkoutResult FindWorkoutResultByLocalKey(int partyId, string localKey)
        {
            List<DBWorkoutResults> workoutResults = _dbService.GetWorkoutResults(partyId);
            // When the list is null or no row matches, null is passed to the model constructor
            // instead of returning null.
            DBWorkoutResults result = workoutResults?.FirstOrDefault(r => r.WorkoutInstanceKey == localKey);
            return new CardioWorkoutResultModel(result);
        }

        public IWorkoutResult FindWorkoutResultByServerKey(int partyId, string serverKey)
        {
            List<DBWorkoutResults> workoutResults = _dbService.GetWorkoutResults(partyId);
            DBWorkoutResults result = workoutResults?.FirstOrDefault(r => r.ResultKey == serverKey);
            return new CardioWorkoutResultModel(result);
        }

        TrainingDataStateInfo GetTraningDataStateInfo()
        {
            // Side effect: also stores the loaded time in the field. A result equal to
            // default(DateTime) means no usable timestamp.
            _lastTraningDataUpdateDateTime = _settings.GetSetting(DBSetting.Setting.LastUpdatedTime.ToString()).GetDateTime();
            if (_lastTraningDataUpdateDateTime == default(DateTime))
                return TrainingDataStateInfo.NotLoaded;
            if (IsOutOfUpdateThreshold(_lastTraningDataUpdateDateTime))
                return TrainingDataStateInfo.Expired;

            return TrainingDataStateInfo.UpToDate;
        }

        public async Task<ResponseWrapper<DBWorkoutResults>> LoadWorkoutResultDataAsync(DBWorkoutResults workoutResult)
        {
            return await _syncronizer.LoadWorkoutResultDataAsync(workoutResult);
        }

        /// <summary>
        /// Gets workout results by the list of keys. If there are local-only workout results (with the other key) include them into result list
        /// </summary>
        public async Task<ResponseWrapper<List<T>>> GetWorkoutResultsAsync<T>(List<string> workoutResultKeys) where T : IWorkoutResult
        {
            // A signed-in member is required because both the party id and the SSO id come from
            // it.
            if (_membershipService.CurrentMember == null)
                throw new InvalidOperationException("You should be LoggedIn to perform this operation");

            IMemberLocalState memberState = _membershipService.CurrentMember.LocalState;

            var allLocalWorkoutResults = _dbService.GetWorkoutResults(_membershipService.CurrentMember.PartyId);

            // Local rows whose server key was one of the requested keys.
            var onServerResults = allLocalWorkoutResults
                                .Where(r => workoutResultKeys.Contains(r.ResultKey))
                                .ToList();

            //only local
            var localOnlyResults = allLocalWorkoutResults
                                 .Where(r => onServerResults.All(sr => sr.ResultKey != r.ResultKey) //include all results with ResultKey, not on server
                                         && workoutResultKeys.Contains(r.WorkoutInstanceKey))          //and workout keys that are queried
                                 .ToList();

            // Each local match covers one requested key. For example, with 3 keys, 1 match by
            // server key and 1 by local instance key gives 3 > 2, so all results are downloaded.
            if (workoutResultKeys.Count > onServerResults.Count + localOnlyResults.Count)
            {
                //there are missing workout results in local db. download them
                ResponseWrapper<List<WorkoutResults>> downloadResponse = await _apiService.DownloadWorkoutResultsAsync(memberState.PartyId,
                                                                                                                        memberState.SsoId,
                                                                                                                        CancellationToken.None).ConfigureAwait(false);
                // A failed download is ignored, so the answer holds only what was found locally.
                if (downloadResponse.Success)
                {
                    foreach (DBWorkoutResults workoutResult in downloadResponse.Result.Select(x => new DBWorkoutResults(x))
                                                                                      .Where(sr => workoutResultKeys.Contains(sr.ResultKey)))
                    {
                        // Downloaded results already matched locally are skipped, which avoids
                        // duplicates.
                        if (onServerResults.All(sr => sr.ResultKey != workoutResult.ResultKey))
                            onServerResults.Add(workoutResult);
                    }
                }
            }

            // Local-only results come first, followed by server results in the order they were
            // collected.
            List<DBWorkoutResults> allResults = new List<DBWorkoutResults>(localOnlyResults);
            foreach (DBWorkoutResults serverResult in onServerResults)
            {
                // An empty WorkoutResult means the body has not been fetched yet. It is loaded
                // through the synchronizer, and the entry is dropped if that load fails.
                if (string.IsNullOrEmpty(serverResult.WorkoutResult))
                {
                    ResponseWrapper<DBWorkoutResults> responseWrapper = await _syncronizer.LoadWorkoutResultDataAsync(serverResult).ConfigureAwait(false);
                    if (responseWrapper.Success)
                        allResults.Add(responseWrapper.Result);
                }
                else
                    allResults.Add(serverResult);
            }

            // T must be exactly ICardioWorkoutResult. Any other type throws, but only after the
            // database and network work above has already run.
            if (typeof(T) == typeof(ICardioWorkoutResult))
            {
                List<T> cardioResults = allResults.Select(r => new CardioWorkoutResultModel(r)).Cast<T>().ToList();
                return new ResponseWrapper<List<T>>(NetworkStatus.Success, cardioResults);
            }
            else
                throw new NotImplementedException("Method is implemented for ICardioWorkoutResult only");
        }

        public async Task<bool> FetchTrainingDataAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            // The work runs under TaskHelper.RunUnique with a fixed key, on a thread-pool task.
            return await TaskHelper.RunUnique(
                 "DownloadTrainingData",
                 () => Task.Run(async () =>
                 {
                     try
                     {
                         // All three requests start before any await, so they run at the same
                         // time.
                         var exercisesTask = _apiService.GetAllExercisesAsync(cancellationToken);
                         var workoutsTask = _apiService.GetWorkoutsAsync(cancellationToken);
                         var zoneWorkoutsTask = _apiService.GetZonedWorkoutsAsync(cancellationToken);

                         // If any request faults, WhenAll throws and the catch block returns
                         // false.
                         await Task.WhenAll(exercisesTask, workoutsTask, zoneWorkoutsTask).ConfigureAwait(false);

                         ResponseWrapper<List<Exercise>> exercises = await exercisesTask;
                         // Cancellation is checked only between reading results, and not after the
                         // zoned workouts.
                         if (cancellationToken.IsCancellationRequested)
                             return false;
                         ResponseWrapper<List<Workout>> workouts = await workoutsTask;
                         if (cancellationToken.IsCancellationRequested)
                             return false;
                         ResponseWrapper<List<ZoneWorkout>> zoedWorkouts = await zoneWorkoutsTask;

                         // All three downloads must succeed before anything is written.
                         if (exercises.Status != NetworkStatus.Success || workouts.Status != NetworkStatus.Success || zoedWorkouts.Status != NetworkStatus.Success)
                             return false;

                         // The writes happen in sequence. If a later write fails, earlier ones
                         // stay stored, but the timestamp and state are left unchanged.
                         if (!_dbService.AddExercises(exercises.Result))
                             return false;

                         if (!_dbService.AddWorkouts(workouts.Result))
                             return false;

                         if (!_dbService.AddZonedWorkouts(zoedWorkouts.Result, false, true))
                             return false;

                         // Timestamp, setting and state change only after all three saves succeed,
                         // so a partial update is never reported as UpToDate.
                         _lastTraningDataUpdateDateTime = DateTime.UtcNow;
                         _settings.SaveSetting(DBSetting.Setting.LastUpdatedTime, _lastTraningDataUpdateDateTime);

                         _trainingDataStateInfo = TrainingDataStateInfo.UpToDate;

                         return true;
                     }
                     catch (Exception ex)
                     {
                         // Every exception is reported to analytics and logged, and the caller
                         // just gets false.
                         AnalyticsEx.TrackException(ex);

                         Logger.Error("Failed downloading workout and exercise definitions", LogLevel.High, WorkoutLogsTag);
                         return false;
                     }
                 }), null);
        }

        public int GetFreeFlowCardioWorkoutTemplateId() => _dbService.GetFreeflowCardio().Id;

        public int GetWithoutCardioWorkoutTemplateId() => _dbService.GetUnconnectedCardioWorkouts().Id;

        /// <summary>
        /// The date is the end time, and the start is worked back from the duration. For example,
        /// an end of 10:30 with 1800 seconds gives a start of 10:00. rate is cast straight to
        /// WorkoutRating, and a signed-in member is required.
        /// </summary>
        public string FinishManualWorkout(float distance, int durationSeconds, DateTime date, int rate, string notes)
        {
            DBZoneUserWorkout workout = new DBZoneUserWorkout
            {
                Name = "Manual Workout",
                Completed = true,
                TrackRoute = false,
                DateCreated = DateTime.UtcNow,
                DateEnded = date,
                DateStarted = date.AddSeconds(-durationSeconds),
                UserLogin = _membershipService.CurrentMember.LocalState?.UserName,
                Type = WorkoutType.WithoutHR.ToString(),
                WorkoutId = ActivityExtension.ManualWorkoutId,
                WorkoutNotes = notes,
                WorkoutRating = (WorkoutRating)rate,
                Distance = distance,
                Duration = durationSeconds,
                WithoutCardioMonitor = true,
                IsTrainerWorkout = false,
                FirstName = _membershipService.CurrentMember.MemberFirstName,
                LastName = _membershipService.CurrentMember.MemberLastName,
                ExerciseType = WorkoutSessionType.Running.ToString()
            };
            // The serialized activity data becomes the stored WorkoutResult body, so
            // GetWorkoutResultsAsync won't try to load it from the server.
            string activityData = workout.ToActivityData(_membershipService.CurrentMember, null);
            // Returns the local instance key, which SaveWorkoutResult copies from workout.Key.
            return SaveWorkoutResult(workout, activityData).WorkoutInstanceKey;
        }

        #region Utils

        /// <summary>
        /// Copies the workout's fields into a result row for the current member, marked as not yet
        /// synced to the server.
        /// </summary>
        DBWorkoutResults SaveWorkoutResult(DBBaseWorkout workout, string result)
        {
            DBWorkoutResults workoutResult = new DBWorkoutResults
            {
                Name = workout.Name,
                WorkoutInstanceKey = workout.Key,
                WorkoutId = workout.WorkoutId,
                UserLogin = _membershipService.CurrentMember.LocalState?.UserName,
                PartyId = _membershipService.CurrentMember.PartyId,
                WorkoutResult = result,
                WorkoutNotes = workout.WorkoutNotes,
                WorkoutRating = (int)workout.WorkoutRating,
                DateStarted = workout.DateStarted,
                DateEnded = workout.DateEnded,
                DateCreated = workout.DateCreated,
                Type = workout.Type,
                IsToServerSynced = false,
                TrackRoute = false,
                WorkoutGuidValreRix = workout.WorkoutGuidValreRix,
                IsCustom = false
            };

            // The row is written locally before the upload is queued, so it still exists as
            // unsynced if the upload fails, and Initialize can pick it up later.
            _dbService.InsertOrReplaceWorkoutResult(workoutResult);
            _syncronizer.Sync(new List<DBWorkoutResults> { workoutResult });
            return workoutResult;
        }

        #endregion
    }
}
