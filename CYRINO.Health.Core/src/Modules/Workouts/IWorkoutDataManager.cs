/*
 * Declares the workout data operations on top of ICommonWorkoutDataManager: catalogue lookups for
 * workouts, zone templates and exercises, favourites, metabolic profiles, strength and zone
 * session recording, workout results and syncing. Strength calls made before a start take integer
 * workout ids. The repeat, finish and update calls take a string userWorkoutKey instead. On the
 * zone side, AddZoneWorkoutSession returns a string, and the pause, location, heart-rate and
 * finish calls each take a string workoutSessionKey. Most calls are synchronous; filters, session
 * models, the custom workout, merged sessions and the data dictionary download return Tasks.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Workouts.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models.Filter;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse;
using CYRINO.Health.Core.ViewModels.Interfaces;

namespace CYRINO.Health.Core.Modules.Workouts
{
    public interface IWorkoutDataManager:ICommonWorkoutDataManager
    {
        /// <summary>
        /// includeAll defaults to false, so a caller that wants the extra data must pass true.
        /// </summary>
        DBWorkout GetWorkout(int id,  bool includeAll = false);    
        
        bool IsWorkoutStarted(int workoutId);

        /// <summary>
        /// The selection arrives as the single string csv rather than as a list. type defaults to
        /// Both, so both kinds are requested unless the caller narrows it.
        /// </summary>
        List<WorkoutItemBaseViewModel> GetWorkouts(string csv,
            WorkoutRequestType type = WorkoutRequestType.Both);

        WorkoutItemBaseViewModel GetFreeflowWorkout();
        
        WorkoutItemBaseViewModel GetWithoutCardioMonitorWorkout();

        DBZoneWorkoutTemplate GetZoneWorkoutTemplate(int templateId);

        Models.MetabolicProfileModel GetMetabolicProfile(string key);

        Models.MetabolicProfileModel GetLastUsedMetabolicProfile();

        List<Models.MetabolicProfileModel> GetMetabolicProfiles();

        void AddMetabolicProfile(Models.MetabolicProfileModel profile);

        bool UpdateMetabolicProfileUsageDate(Models.MetabolicProfileModel profile);

        void DeleteMetabolicProfile(string key);

        /// <summary>
        /// GetLastSelectedActivityType is the reading counterpart and returns the same
        /// WorkoutSessionType.
        /// </summary>
        void UpdateOrSaveLastUsedActivltyType(WorkoutSessionType type);

        WorkoutSessionType GetLastSelectedActivityType();

        Task<List<FilterModel>> GetWorkoutFilters(WorkoutRequestType requestType);

        Task<List<FilterModel>> GetExerciseFilters();

        /// <summary>
        /// isFavorite defaults to true, so the one-argument call marks a favourite and false must
        /// be passed to clear it. FavoriteZoneWorkoutTemplate follows the same pattern.
        /// </summary>
        bool FavoriteWorkout(int workoutId, bool isFavorite = true);

        bool FavoriteZoneWorkoutTemplate(int zoneWorkoutTemplateId, bool isFavorite = true);

        List<DBWorkout> GetFavoriteWorkouts();

        List<DBZoneWorkoutTemplate> GetFavoriteZoneWorkoutsTemplates();

        DBExercise GetExercise(int id);

        List<DBExercise> GetAllExercises();

        List<DBWorkoutExercise> GetWorkoutExercises(int workoutId);

        DBWorkoutExercise GetWorkoutExercise(int exerciseId);

        /// <summary>
        /// type defaults to WorkoutType.Strength, so any other workout type must be passed
        /// explicitly.
        /// </summary>
        DBUserWorkout StartWorkout(int id, WorkoutType type = WorkoutType.Strength);

        DBUserWorkout RepeatStrengthWorkout(string userWorkoutKey);

        /// <summary>
        /// Takes a rating and a comment and returns a string. UpdateStrengthUserWorkout takes notes
        /// instead and returns nothing.
        /// </summary>
        string FinishAndUploadCurrentStrengthWorkout(string userWorkoutKey, WorkoutRating rating, string comment);

        void UpdateStrengthUserWorkout(string userWorkoutKey, WorkoutRating rating, string notes);

        /// <summary>
        /// Takes only a WorkoutType and no key.
        /// </summary>
        void FinishStrengthUserWorkout(WorkoutType type);

        void UpdateCardioUserWorkout(string userWorkoutKey, WorkoutRating rating, string notes);

        DBUserWorkout GetStartedUserWorkout(int workoutId);

        void SaveUserExerciseSet(DBUserExerciseSet set);

        void DeleteUserExerciseSet(DBUserExerciseSet set);

        void UpdateExerciseCompleteStatus(int userExerciseId, bool didComplete);

        void DeleteActiveSessionState();

        Task<ZoneWorkoutSessionModel> GetZoneWorkoutSessionModel(string workoutSessionKey);

        void AddPauseResumeDataToWorkoutSession(PauseResume paused, string workoutSessionKey);

        void AddLocationDataToWorkoutSession(LocationDataModel data, string workoutSessionKey);

        /// <summary>
        /// pauseDuration has no default here, while IWorkoutDbService.AddDbHeartRateData defaults
        /// its pause argument to 0.
        /// </summary>
        void AddDBHeartRateData(int interpolatedHeartRate, string workoutSessionKey,double pauseDuration);

        void SaveActiveSessionState(ActiveSessionStateModel activeSessionState);

        void UpdateActiveSessionState(ActiveSessionStateModel activeSessionState);

        Task<DBZoneWorkout> GetCustomWorkout();

        string AddZoneWorkoutSession(ZoneWorkoutSessionModel workoutSession);

        string FinishZoneWorkoutSession(string workoutSessionKey);

        void UpdateFinishedZoneWorkoutSession(string workoutSessionKey);

        DBWorkoutResults GetWorkoutResults(string userKey);

        void AddWorkoutResultForUpload(string workoutKey);

        /// <summary>
        /// Together with MapCardioWorkoutResult, this takes a DBWorkoutResults and returns the
        /// strength (DBUserWorkout) or cardio (DBZoneUserWorkout) entity.
        /// </summary>
        DBUserWorkout MapStrenghtWorkoutResult(DBWorkoutResults workoutResult);

        DBZoneUserWorkout MapCardioWorkoutResult(DBWorkoutResults workoutResult);

        /// <summary>
        /// The CancellationToken has no default, and the result comes back inside a ResponseWrapper
        /// that the caller must unwrap.
        /// </summary>
        Task<ResponseWrapper<IEnumerable<DBWorkoutResults>>> GetMergedWorkoutSessionsAsync(CancellationToken token);

        bool RemoveWorkout(string userKey);

        /// <summary>
        /// Takes a whole collection, while UpdateDBWorkoutSession takes one item and returns a
        /// DBWorkoutResults.
        /// </summary>
        void SyncDBWorkoutSessions(IEnumerable<DBWorkoutResults> items);

        DBWorkoutResults UpdateDBWorkoutSession(DBWorkoutResults item);
        
        /// <summary>
        /// Downloads "Data Dictionary"  from the server
        /// </summary>
        /// <returns>bool result</returns>
        Task<bool> DownloadDataDictionaryAsync(CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Takes no workout type, unlike IWorkoutDbService.GetWorkoutSessionInProgress, whose
        /// WorkoutType? argument defaults to null.
        /// </summary>
        DBUserWorkoutSession GetWorkoutSessionInProgress();

        DBUserWorkout GetUserWorkout(string key);
    }
}
