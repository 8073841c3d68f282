/*
 * Declares the local database operations for workouts. It stores the catalogue of strength
 * workouts, zone workouts and templates, and exercises. It also keeps favourites and metabolic
 * profiles, the in-progress session and active session state, and per-session pause, location and
 * heart-rate data. Results waiting to be synced are kept here too. Lookups return the DB-prefixed
 * entity types, while AddWorkouts, AddZonedWorkouts and AddExercises take IEnumerable collections
 * and return a bool. Catalogue rows are addressed by integer ids, and sessions, profiles and
 * results by string keys.
 */
using System.Collections.Generic;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Training;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout;
using MvvmCross;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Plugins;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    public interface IWorkoutDbService
    {
        /// <summary>
        /// includeAll has no default here, unlike IWorkoutDataManager.GetWorkout.
        /// </summary>
        DBWorkout FindWorkout(int id, bool includeAll);

        bool IsWorkoutStarted(int id);

        /// <summary>
        /// ids defaults to null. GetZoneWorkoutsTemplates and GetActiveExercises take the same
        /// optional int[] argument.
        /// </summary>
        List<DBWorkout> GetActiveWorkouts(int[] ids = null);

        List<DBWorkout> GetFavoriteWorkouts();

        bool SetFavoriteStrangthWorkout(int id, bool isFavorite);

        bool AddWorkouts(IEnumerable<Entities.Net.Workout.Workout> data);

        DBWorkout GetUnconnectedCardioWorkouts();

        List<DBZoneWorkoutTemplate> GetZoneWorkoutsTemplates(int[] ids = null);

        DBZoneWorkoutTemplate GetZoneWorkoutTemplate(int templateId);

        /// <summary>
        /// userLogin is optional here, but GetMetabolicProfiles requires it.
        /// </summary>
        DBMetabolicProfile GetMetabolicProfile(string methabolicProfileKey, string userLogin = null);

        DBZoneWorkoutTemplate GetFreeflowCardio();

        List<DBMetabolicProfile> GetMetabolicProfiles(string userLogin);

        void AddDbMetabolicProfile(DBMetabolicProfile metabolicProfile);

        void SaveActivityType(WorkoutSessionType type);

        SelectedActivityType GetLastActivityType();

        void DeleteDbMetabolicProfile(string key);

        bool UpdateMetabolicProfileUsageDate(string key);

        /// <summary>
        /// withoutTrainerWorkout defaults to false.
        /// </summary>
        List<DBZoneWorkout> GetAllZoneWorkouts(bool withoutTrainerWorkout = false);

        List<DBZoneWorkoutTemplate> GetFavoriteZoneWorkoutsTemplates();

        bool SetFavoriteCardioWorkout(int id, bool isFavorite);

        DBZoneUserWorkout GetZoneWorkoutSession(string workoutSessionKey, string userLogin);

        /// <summary>
        /// Takes the same key and userLogin as GetZoneWorkoutSession and returns the same
        /// DBZoneUserWorkout type.
        /// </summary>
        DBZoneUserWorkout GetZoneWorkoutSessionWithoutInnerData(string workoutSessionKey, string userLogin);

        DBZoneWorkout GetCustomWorkouts();

        void DeleteZoneWorkout(DBZoneWorkout workout);

        void InsertZoneWorkout(DBZoneWorkout workout);

        void InsertOrReplaceZoneWorkoutSession(DBZoneUserWorkout workout);

        void UpdateMetabolicProfile(DBMetabolicProfile profile);

        /// <summary>
        /// isTrainerWorkout and purgeData both default to false, so either must be requested with
        /// true.
        /// </summary>
        bool AddZonedWorkouts(IEnumerable<ZoneWorkout> data, bool isTrainerWorkout = false, bool purgeData = false);

        void InsertOrReplaceAllMetabolicProfile(List<DBMetabolicProfile> profiles);

        /// <summary>
        /// Takes the base type DBBaseWorkout together with an explicit WorkoutType.
        /// </summary>
        void AddWorkoutSessionInProgress(DBBaseWorkout userWorkout, WorkoutType type);

        void ClearWorkoutInProgress(string workoutKey);

        /// <summary>
        /// workoutType is nullable and defaults to null.
        /// </summary>
        DBUserWorkoutSession GetWorkoutSessionInProgress(WorkoutType? workoutType = null);

        DBUserWorkout GetUserWorkoutByKey(string key);

        void SaveUserWorkout(DBUserWorkout userWorkout);

        void UpdateUserWorkout(DBUserWorkout userWorkout);

        void DeleteZoneUserWorkoutByKey(string key);

        void DeleteUserWorkoutByKey(string key);

        void UpdateWorkoutSession(DBBaseWorkout userWorkout);

        DBUserWorkout GetStartedUserWorkout(int workoutId);

        void DeleteActiveSessionState();

        void AddPauseResumeDataToWorkoutSession(PauseResume paused, string workoutSessionKey);

        void AddLocationDataToWorkoutSession(LocationDataModel data, string workoutSessionKey);

        /// <summary>
        /// pausedIncrement defaults to 0, so two-argument calls are allowed.
        /// </summary>
        void AddDbHeartRateData(int interpolatedHeartRate, string workoutSessionKey, double pausedIncrement = 0);

        void SaveActiveSessionState(ActiveSessionStateModel activeSessionState);

        void UpdateActiveSessionState(ActiveSessionStateModel activeSessionState);

        DBUserWorkoutSession GetWorkoutSessionByKey(string key);

        void DeleteDbHeartRateData(string workoutSessionKey);

        DBWorkoutResults GetWorkoutResult(string userKey);

        void InsertOrReplaceWorkoutResult(DBWorkoutResults results);

        /// <summary>
        /// Filters by an int partyId, while GetNotSynchedWorkoutResults takes no argument.
        /// </summary>
        List<DBWorkoutResults> GetWorkoutResults(int partyId);

        void SyncWorkoutResult(IEnumerable<DBWorkoutResults> items);

        DBZoneWorkout GetZoneWorkoutById(int id);

        DBWorkout GetStrangthWorkoutById(int id);

        List<DBWorkoutResults> GetNotSynchedWorkoutResults();

        List<DBExercise> GetActiveExercises(int[] ids = null);

        DBExercise GetExerciseById(int id);

        List<DBWorkoutExercise> GetWorkoutExercises(int workoutId);

        DBWorkoutExercise GetWorkoutExercise(int exerciseId);

        /// <summary>
        /// Saves a whole list, while SaveExerciseSet takes a single set.
        /// </summary>
        void SaveListExerciseSet(List<DBUserExerciseSet> set);

        void SaveExerciseSet(DBUserExerciseSet set);

        void DeleteExerciseSet(DBUserExerciseSet set);

        void UpdateExerciseCompleteStatus(int userExerciseId, bool didComplete);

        bool AddExercises(IEnumerable<Exercise> data);

        /// <summary>
        /// Returns a DBWorkoutResults rather than void.
        /// </summary>
        DBWorkoutResults DeleteWorkoutResult(DBWorkoutResults workoutResultToDelete);
    }
}
