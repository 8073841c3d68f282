/*
 * Stores and reads workout data through the inherited DbWorker. It covers the exercise,
 * strength-workout and zone-workout catalogues, and the per-user records: started workouts,
 * sessions, heart-rate, location and pause samples, metabolic profiles, results and the last
 * chosen activity type. The constructor creates every table in one transaction, so the tables
 * exist before any other method runs. Catalogue loads turn network models into parent and child
 * rows and write them in one transaction, keeping the user's favourite flags from rows already
 * stored. Session samples are not loaded as children; they are joined to a session by its string
 * key when it is read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Training;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Abstractions;
using Step = CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Training.Step;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    /// <summary>
    /// Each member goes through the DbWorker inherited from BaseDbService; the class keeps no state
    /// of its own apart from the constant below.
    /// </summary>
    public class WorkoutDbService : BaseDbService, IWorkoutDbService
    {
        /// <summary>
        /// Compared against DBWorkout.Type. GetUnconnectedCardioWorkouts selects the workout with
        /// this type, and the strength-workout queries leave it out.
        /// </summary>
        private const int UnconnectedCardioWorkoutType = 3;

        /// <summary>
        /// Init runs here, so the tables are created before the instance can be used for any query
        /// or insert.
        /// </summary>
        public WorkoutDbService(IDbWorker dbWorker) : base(dbWorker)
        {
            Init();
        }

        /// <summary>
        /// All CreateTable calls share one transaction and take effect together at Commit. An
        /// entity type not listed here does not get its table created by this service.
        /// </summary>
        private void Init()
        {
            var transaction = DbWorker.CreateTransaction();

            transaction.CreateTable<SelectedActivityType>();
            transaction.CreateTable<DBActiveSessionState>();
            transaction.CreateTable<DBStep>();
            transaction.CreateTable<DBTag>();
            transaction.CreateTable<DBExerciseVideo>();
            transaction.CreateTable<DBExercise>();
            transaction.CreateTable<DBMetabolicProfile>();
            transaction.CreateTable<DBPauseResumeData>();
            transaction.CreateTable<DBZoneUserWorkout>();
            transaction.CreateTable<DBZoneWorkoutSegment>();
            transaction.CreateTable<DBZoneWorkoutTemplate>();
            transaction.CreateTable<DBZoneWorkout>();
            transaction.CreateTable<DBWorkoutTag>();
            transaction.CreateTable<DBWorkout>();
            transaction.CreateTable<DBWorkoutExercise>();
            transaction.CreateTable<DBWorkoutExerciseDuration>();
            transaction.CreateTable<DBUserWorkout>();
            transaction.CreateTable<DBUserWorkoutSession>();
            transaction.CreateTable<DBUserTag>();
            transaction.CreateTable<DBUserExercise>();
            transaction.CreateTable<DBUserExerciseSet>();
            transaction.CreateTable<DBHeartRateData>();
            transaction.CreateTable<DBLocationData>();
            transaction.CreateTable<DBWorkoutResults>();
            
            transaction.Commit();
        }

        #region Zone Workouts

        /// <summary>
        /// Empty input returns true without touching the database, and any exception returns false.
        /// Zone workouts, their templates and their segments are upserted and never cleared first,
        /// so rows missing from the new data stay in the tables.
        /// </summary>
        public bool AddZonedWorkouts(IEnumerable<ZoneWorkout> data, bool isTrainerWorkout = false,  bool purgeData = false)
        {
            // validate
            if (data.IsEmpty())
            {
                return true;
            }

            // Each incoming workout is wrapped with the trainer flag; its templates and segments
            // are then pulled out of the wrapped objects, not out of the input.
            var dbWorkouts = data.Select(w => new DBZoneWorkout(w, isTrainerWorkout)).ToList();

            try
            {
                var zoneWorkoutTemplates = dbWorkouts.SelectMany(x => x.Workouts).ToList();
                var dbZoneWorkoutSegments = zoneWorkoutTemplates.SelectMany(x => x.Segments).ToList();

                var transaction = DbWorker.CreateTransaction();
                transaction.InsertOrUpdateAll(dbWorkouts);
                // Favourite templates already stored are read before the templates are written.
                // Their IsFavorite is copied onto the incoming template with the same Id, so a
                // refresh does not drop the user's choice. For example, stored favourite 7 and
                // incoming 7 gives an incoming row with IsFavorite true.
                var old = DbWorker.GetAll<DBZoneWorkoutTemplate>(x => x.IsFavorite == true);
                foreach (var item in old)
                {
                    var newModel = zoneWorkoutTemplates.Find(x => x.Id == item.Id);
                    if(newModel != null)
                    { 
                        newModel.IsFavorite = item.IsFavorite;
                    }
                }
                // Templates must be written only after the favourite flags are copied, or the
                // stored flags would be overwritten by the flags on the incoming data.
                transaction.InsertOrUpdateAll(zoneWorkoutTemplates);
                transaction.InsertOrUpdateAll(dbZoneWorkoutSegments);
                
                transaction.Commit();

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Exercises

        /// <summary>
        /// Replaces the whole exercise catalogue: exercises, steps, tags and videos. Empty input
        /// returns true and leaves the stored catalogue as it is; any exception returns false.
        /// </summary>
        public bool AddExercises(IEnumerable<Exercise> data)
        {
            // The input is materialised once, unless it is already a list, so that the emptiness
            // check and the loop do not enumerate it twice.
            var exercises = data as IList<Exercise> ?? data.ToList();

            // validate
            if (!exercises.Any())
            {
                return true;
            }

            try
            {
                var dbExercises = new List<DBExercise>();
                var steps = new List<DBStep>();
                var tags = new List<DBTag>();
                var videos = new List<DBExerciseVideo>();

                // bundle db entities together
                foreach (var exercise in exercises)
                {
                    // Steps and tags take the exercise Id through their constructors, and videos
                    // take it through ExerciseId. That id is what joins the child rows to their
                    // exercise.
                    dbExercises.Add(new DBExercise(exercise));
                    steps.AddRange(exercise.Steps.Select(t => new DBStep(t, exercise.Id)).ToList());
                    tags.AddRange(exercise.GetTags().Select(t => new DBTag(t, exercise.Id)).ToList());
                    videos.AddRange(exercise.Videos.Select(t => new DBExerciseVideo(t) { ExerciseId = exercise.Id }).ToList());
                }

                // clear tables
                DbWorker.DeleteAll<DBExercise>();
                // The four tables are cleared before the insert, so an exercise missing from this
                // load no longer exists afterwards, and neither do its children.
                DbWorker.DeleteAll<DBStep>();
                DbWorker.DeleteAll<DBTag>();
                DbWorker.DeleteAll<DBExerciseVideo>();

                // add new exercises
                var transaction = DbWorker.CreateTransaction();
                transaction.InsertOrUpdateAll(dbExercises);
                transaction.InsertOrUpdateAll(steps);
                transaction.InsertOrUpdateAll(tags);
                transaction.InsertOrUpdateAll(videos);
                transaction.Commit();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Workouts

        /// <summary>
        /// Replaces the strength-workout catalogue: workouts, tags, exercises and durations. Empty
        /// input returns true, and an exception inside the try returns false. All stored workouts
        /// are read first so that their favourite flags survive the clearing below.
        /// </summary>
        public bool AddWorkouts(IEnumerable<Entities.Net.Workout.Workout> data)
        {
            // validate
            if (data.IsEmpty())
            {
                return true;
            }

            // grab favorited workouts
            var favoritedWorkouts = DbWorker.GetAll<DBWorkout>(null);

            try
            {
                var workouts = new List<DBWorkout>();
                var workoutTags = new List<DBWorkoutTag>();
                var workoutExercises = new List<DBWorkoutExercise>();
                var workoutExerciseDurations = new List<DBWorkoutExerciseDuration>();

                foreach (var workout in data)
                {
                    // set basic details
                    var newWorkout = new DBWorkout(workout);
                    workouts.Add(newWorkout);
                    workoutTags.AddRange(GetTags(workout));

                    // maintain any favorite satus
                    var favorited = favoritedWorkouts.FirstOrDefault(w => w.Id == newWorkout.Id);
                    // Only IsFavorite is carried over, matched by Id. For example, stored Id 12
                    // marked favourite gives the new row true; new Id 15 with no stored row gets
                    // false.
                    newWorkout.IsFavorite = favorited?.IsFavorite ?? false;

                    // now sort out exercises
                    var exercises = GetWorkoutExercises(workout);
                    // The helper builds each exercise with its Durations already attached, so the
                    // durations are gathered from those lists to be saved as rows of their own.
                    workoutExercises.AddRange(exercises);
                    workoutExerciseDurations.AddRange(exercises.SelectMany(x => x.Durations));
                }

                // clear existing workout data
                DbWorker.DeleteAll<DBWorkout>();
                DbWorker.DeleteAll<DBWorkoutTag>();
                DbWorker.DeleteAll<DBWorkoutExercise>();
                DbWorker.DeleteAll<DBWorkoutExerciseDuration>();

                // finally, save everything
                var transaction = DbWorker.CreateTransaction();
                // Rows are inserted parent first, then children, in one transaction committed at
                // the end.
                transaction.InsertOrUpdateAll(workouts);
                transaction.InsertOrUpdateAll(workoutTags);
                transaction.InsertOrUpdateAll(workoutExercises);
                transaction.InsertOrUpdateAll(workoutExerciseDurations);
                transaction.Commit();

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        public List<DBWorkoutResults> GetWorkoutResults(int partyId)
        {
            // Results whose PartyId matches, with their children loaded.
            return DbWorker.GetAllWithChildren<DBWorkoutResults>(t => t.PartyId == partyId);
        }

        public List<DBWorkoutResults> GetNotSynchedWorkoutResults()
        {
            // Results still marked not synced to the server, loaded recursively. SyncWorkoutResult
            // upserts rows of the same type back.
            return DbWorker.GetAllWithChildren<DBWorkoutResults>(t => t.IsToServerSynced == false, recursive: true);
        }

        public DBWorkout GetUnconnectedCardioWorkouts()
        {
            // The first workout with the constant Type, with its children, or null when none is
            // stored.
            return DbWorker
                .GetAllWithChildren<DBWorkout>(x => x.Type == UnconnectedCardioWorkoutType)
                .FirstOrDefault();
        }

        /// <summary>
        /// Active exercises with their steps, tags and videos; with ids given, only those.
        /// </summary>
        public List<DBExercise> GetActiveExercises(int[] ids = null)
        {
            // All active exercises are loaded first and the id filter is applied in memory. Null
            // ids returns every active exercise; an empty array returns an empty list.
            var exercises = DbWorker.GetAllWithChildren<DBExercise>(x => x.IsActive);
            return ids == null ? exercises : exercises.Where(x => ids.Contains(x.Id)).ToList();
        }

        public DBExercise GetExerciseById(int id)
        {
            // Looked up by primary key, with its steps, tags and videos.
            return DbWorker.GetWithChildren<DBExercise>(id);
        }

        public List<DBWorkoutExercise> GetWorkoutExercises(int workoutId)
        {
            // An unknown workout id gives a new empty list instead of null.
            var workout = DbWorker.GetWithChildren<DBWorkout>(workoutId);
            if (workout != null)
            {
                return workout.Exercises;
            }
            return new List<DBWorkoutExercise>();
        }

        public DBWorkoutExercise GetWorkoutExercise(int exerciseId)
        {
            // Returns only the row itself; no children are loaded.
            return DbWorker.Find<DBWorkoutExercise>(e => e.Id == exerciseId);
        }

        /// <summary>
        /// Active strength workouts (the unconnected cardio one left out) with their tags and
        /// exercises; with ids given, only those.
        /// </summary>
        public List<DBWorkout> GetActiveWorkouts(int[] ids = null)
        {
            // Loaded recursively, then filtered in memory by id in the same way as
            // GetActiveExercises.
            var workouts = DbWorker.GetAllWithChildren<DBWorkout>(x => x.IsActive && x.Type != UnconnectedCardioWorkoutType, true);
            return ids == null ? workouts : workouts.Where(x => ids.Contains(x.Id)).ToList();
        }

        public List<DBWorkout> GetFavoriteWorkouts()
        {
            // Unlike GetActiveWorkouts, this does not filter on IsActive or on the constant type.
            return DbWorker.GetAllWithChildren<DBWorkout>(x => x.IsFavorite);
        }

        /// <summary>
        /// Returns false when no workout has the id. The date is set only when favouriting, in
        /// local time, so unfavouriting keeps the earlier DateFavorited.
        /// </summary>
        public bool SetFavoriteStrangthWorkout(int id, bool isFavorite)
        {
            var workout = DbWorker.Find<DBWorkout>(w => w.Id == id);

            if (workout == null)
            {
                return false;
            }

            workout.IsFavorite = isFavorite;
            if(isFavorite)
            {
                workout.DateFavorited = DateTime.Now;
            }

            DbWorker.Update(workout);
            return true;
        }

        public bool SetFavoriteCardioWorkout(int id, bool isFavorite)
        {
            // Same pattern as the strength version, applied to zone workout templates.
            var workout = DbWorker.Find<DBZoneWorkoutTemplate>(w => w.Id == id);

            if (workout == null)
            {
                return false;
            }

            workout.IsFavorite = isFavorite;
            if (isFavorite)
            {
                workout.DateFavorited = DateTime.Now;
            }

            DbWorker.Update(workout);
            return true;
        }

        #region Zone Workouts

        public List<DBZoneWorkout> GetAllZoneWorkouts(bool withoutTrainerWorkout = false)
        {
            // When true, only rows with IsTrainerWorkout false are returned; otherwise every zone
            // workout is returned.
            if (withoutTrainerWorkout)
            {
                return DbWorker.GetAllWithChildren<DBZoneWorkout>(w => w.IsTrainerWorkout == false);
            }

            return DbWorker.GetAllWithChildren<DBZoneWorkout>(null);
        }

        public void InsertZoneWorkout(DBZoneWorkout workout)
        {
            // The second argument is true, so the workout is saved with its nested children.
            DbWorker.InsertOrReplaceWithChildren(workout, true);
        }

        public DBZoneWorkout GetCustomWorkouts()
        {
            // Takes the first trainer-flagged zone workout, loaded recursively, or null when there
            // is none.
            var workout = DbWorker
                .GetAllWithChildren<DBZoneWorkout>(w => w.IsTrainerWorkout, true)
                .FirstOrDefault();

            if (workout?.Workouts != null)
            {
                foreach (var zoneWorkoutTemplate in workout.Workouts)
                {
                    if (zoneWorkoutTemplate.Segments != null)
                    {
                        // Segments are re-sorted by Sequence after loading, so callers get them in
                        // playback order. Sequences 3, 1, 2 come back as 1, 2, 3.
                        zoneWorkoutTemplate.Segments = zoneWorkoutTemplate.Segments.OrderBy(x => x.Sequence).ToList();
                    }
                }
            }

            return workout;
        }

        public DBZoneWorkout GetZoneWorkoutById(int id)
        {
            // Uses Find, so Workouts is not loaded on the returned object. Such an object cannot
            // be passed straight to DeleteZoneWorkout.
            return DbWorker.Find<DBZoneWorkout>(x => x.Id == id);
        }

        /// <summary>
        /// Expects Workouts and each template's Segments to be loaded; a null list makes foreach
        /// throw. Rows are deleted child first: segments, then templates, then the workout.
        /// </summary>
        public void DeleteZoneWorkout(DBZoneWorkout workout)
        {
            foreach (var workoutWorkout in workout.Workouts)
            {
                foreach (var segment in workoutWorkout.Segments)
                {
                    DbWorker.Delete(segment);
                }

                DbWorker.Delete(workoutWorkout);
            }

            DbWorker.Delete(workout);
        }

        /// <summary>
        /// Zone workout templates with their parent workout and segments; with ids given, only
        /// those.
        /// </summary>
        public List<DBZoneWorkoutTemplate> GetZoneWorkoutsTemplates(int[] ids = null)
        {
            // Loaded recursively, so each template has its parent ZoneWorkout and its segments;
            // the id filter is applied in memory.
            var templates = DbWorker.GetAllWithChildren<DBZoneWorkoutTemplate>(null, true);
            return ids == null ? templates : templates.Where(x => ids.Contains(x.Id)).ToList();
        }

        public List<DBZoneWorkoutTemplate> GetFavoriteZoneWorkoutsTemplates()
        {
            return DbWorker.GetAllWithChildren<DBZoneWorkoutTemplate>(x => x.IsFavorite);
        }

        public DBZoneWorkoutTemplate GetFreeflowCardio()
        {
            // All templates are loaded recursively so that ZoneWorkout is filled in. The first
            // template whose parent is marked IsFreeflow is returned, or null when none is.
            var allZoneWorkoutTemplates = DbWorker.GetAllWithChildren<DBZoneWorkoutTemplate>(null, true);
            var freeflow = allZoneWorkoutTemplates.Where(x => x?.ZoneWorkout != null && x.ZoneWorkout.IsFreeflow);
            return freeflow?.FirstOrDefault();
        }

        public DBZoneWorkoutTemplate GetZoneWorkoutTemplate(int templateId)
        {
            // Filtered by id in the query and loaded recursively. Segments are then sorted by
            // Sequence, as in GetCustomWorkouts.
            var workout = DbWorker
                .GetAllWithChildren<DBZoneWorkoutTemplate>(x => x.Id == templateId, true)
                .FirstOrDefault();

            if (workout?.Segments != null)
            {
                workout.Segments = workout.Segments.OrderBy(x => x.Sequence).ToList();
            }

            return workout;
        }

        #endregion

        #region User Workout

        public DBUserWorkout GetStartedUserWorkout(int workoutId)
        {
            // Only a user workout for this workout id that is marked started is returned; null
            // when there is none.
            var userWorkout = DbWorker.Find<DBUserWorkout>(x => x.WorkoutId == workoutId && x.IsStarted);

            if (userWorkout == null)
            {
                return null;
            }

            // Tags and Exercises are loaded one at a time onto the found row, each recursively.
            DbWorker.GetChild(userWorkout, x => x.Tags, true);
            DbWorker.GetChild(userWorkout, x => x.Exercises, true);
            return userWorkout;
        }

        public DBUserWorkout GetUserWorkoutByKey(string key)
        {
            return DbWorker.GetWithChildren<DBUserWorkout>(key, true);
        }

        public void SaveUserWorkout(DBUserWorkout userWorkout)
        {
            // Saves the user workout together with its children, recursively.
            DbWorker.InsertOrReplaceWithChildren(userWorkout, true);
        }

        public void UpdateUserWorkout(DBUserWorkout userWorkout)
        {
            // Plain Update without children; changes to Tags or Exercises are not written by this
            // call.
            DbWorker.Update(userWorkout);
        }

        public void DeleteUserWorkoutByKey(string key)
        {
            // Every user workout with the key is removed, including duplicates. Delete is called
            // on each parent row only.
            var userWorkouts = DbWorker.GetAllWithChildren<DBUserWorkout>(x => x.Key == key);
            foreach (var userWorkout in userWorkouts)
            {
                DbWorker.Delete(userWorkout);
            }
        }

        public void SaveListExerciseSet(List<DBUserExerciseSet> set)
        {
            // Saves all the sets, each with its children.
            DbWorker.InsertOrReplaceAllWithChildren(set);
        }

        public void SaveExerciseSet(DBUserExerciseSet set)
        {
            DbWorker.InsertOrReplaceWithChildren(set);
        }

        public void DeleteExerciseSet(DBUserExerciseSet set)
        {
            DbWorker.Delete(set);
        }

        public void UpdateExerciseCompleteStatus(int userExerciseId, bool didComplete)
        {
            // An unknown id is a silent no-op; otherwise only DidComplete is changed before the
            // update.
            var userExercise = DbWorker.Find<DBUserExercise>(t => t.Id == userExerciseId);
            if (userExercise == null)
            {
                return;
            }

            userExercise.DidComplete = didComplete;
            DbWorker.Update(userExercise);
        }

        #endregion

        #region user session

        public DBUserWorkoutSession GetWorkoutSessionInProgress(WorkoutType? workoutType = null)
        {
            // With a type, returns the first session of that type; without one, the predicate
            // matches any row, so whichever session is found first is returned.
            return workoutType != null
                ? DbWorker.Find<DBUserWorkoutSession>(x => x.WorkoutType == workoutType.Value)
                : DbWorker.Find<DBUserWorkoutSession>(x => true);
        }

        public DBUserWorkoutSession GetWorkoutSessionByKey(string key)
        {
            return DbWorker.Find<DBUserWorkoutSession>(x => x.Key == key);
        }

        public void AddWorkoutSessionInProgress(DBBaseWorkout userWorkout, WorkoutType type)
        {
            // The session copies the workout's Key, UserLogin and DateStarted. InsertOrReplace
            // means a second call with the same key replaces the existing row.
            var session = new DBUserWorkoutSession(userWorkout.Key, userWorkout.UserLogin, userWorkout.DateStarted, type);
            DbWorker.InsertOrReplace(session);
        }

        public void UpdateWorkoutSession(DBBaseWorkout userWorkout)
        {
            // Updates the workout row passed in, not a DBUserWorkoutSession row.
            DbWorker.Update(userWorkout);
        }
        public void ClearWorkoutInProgress(string workoutKey)
        {
            // A missing key does nothing; otherwise the session row with that key is deleted.
            var userWorkoutInProgress = DbWorker.Find<DBUserWorkoutSession>(x => x.Key == workoutKey);

            if (userWorkoutInProgress != null)
            {
                DbWorker.Delete(userWorkoutInProgress);
            }
        }

        public void DeleteActiveSessionState()
        {
            DbWorker.DeleteAll<DBActiveSessionState>();
        }

        #endregion

        #region workout session

        public DBZoneUserWorkout GetZoneWorkoutSession(string workoutSessionKey, string userLogin)
        {
            // Matches both login and key; null when neither matches.
            var dbw = DbWorker.Find<DBZoneUserWorkout>(x => x.UserLogin == userLogin && x.Key == workoutSessionKey);
            if (dbw != null)
            {
                // Heart-rate, route and pause/resume rows are joined by DBWorkoutSessionKey, and
                // the profile by MetabolicProfileKey, then set on the returned object.
                dbw.HeartRateData = DbWorker.GetAllWithChildren<DBHeartRateData>(o => o.DBWorkoutSessionKey == dbw.Key);
                dbw.RouteData = DbWorker.GetAllWithChildren<DBLocationData>(o => o.DBWorkoutSessionKey == dbw.Key);
                dbw.PauseResumeData = DbWorker.GetAllWithChildren<DBPauseResumeData>(o => o.DBWorkoutSessionKey == dbw.Key);
                dbw.MethabolicProfile = DbWorker.Find<DBMetabolicProfile>(o => o.Key == dbw.MetabolicProfileKey);
            }

            return dbw;
        }

        public DBZoneUserWorkout GetZoneWorkoutSessionWithoutInnerData(string workoutSessionKey, string userLogin)
        {
            // Same lookup as GetZoneWorkoutSession, but the sample lists and the profile are left
            // as loaded.
            var dbw = DbWorker.Find<DBZoneUserWorkout>(x => x.UserLogin == userLogin && x.Key == workoutSessionKey);

            return dbw;
        }

        public void InsertOrReplaceZoneWorkoutSession(DBZoneUserWorkout workout)
        {
            // recursive is false, so only the session's direct children are written, not their
            // nested children.
            DbWorker.InsertOrReplaceWithChildren(workout, recursive: false);
        }

        public void AddPauseResumeDataToWorkoutSession(PauseResume paused, string workoutSessionKey)
        {
            // The enum is stored as its int value, with a UTC timestamp taken at the moment of the
            // call.
            var pauseResumeData = new DBPauseResumeData
            {
                DBWorkoutSessionKey = workoutSessionKey,
                Data = (int)paused,
                Time = DateTime.UtcNow
            };

            DbWorker.InsertOrReplace(pauseResumeData);
        }

        public void AddLocationDataToWorkoutSession(LocationDataModel data, string workoutSessionKey)
        {
            var dbLocationData = new DBLocationData
            {
                DBWorkoutSessionKey = workoutSessionKey
            };

            // SetNetModel fills the row from the model after the session key is set.
            dbLocationData.SetNetModel(data);

            DbWorker.InsertOrReplace(dbLocationData);
        }

        public void AddDbHeartRateData(int interpolatedHeartRate, string workoutSessionKey, double pausedIncrement = 0)
        {
            // The timestamp is moved back by pausedIncrement seconds. With 30, the sample is
            // stamped 30 s before the current UTC time; the default 0 stamps it now.
            var dbHearRate = new DBHeartRateData
            {
                DBWorkoutSessionKey = workoutSessionKey,
                Rate = interpolatedHeartRate,
                Time = DateTime.UtcNow.AddSeconds(-pausedIncrement)
            };

            DbWorker.InsertOrReplace(dbHearRate);
        }

        public void DeleteDbHeartRateData(string workoutSessionKey)
        {
            // Raw parameterised SQL removes every heart-rate row for the session key in a single
            // statement.
            DbWorker.Execute("Delete from DBHeartRateData where DBWorkoutSessionKey = ?", workoutSessionKey);
        }

        #endregion

        public void SaveActiveSessionState(ActiveSessionStateModel activeSessionState)
        {
            // The table is cleared first, so after this call only the new state is stored.
            DbWorker.DeleteAll<DBActiveSessionState>();
            var state = new DBActiveSessionState(activeSessionState);
            DbWorker.InsertOrReplace(state);
        }

        public void UpdateActiveSessionState(ActiveSessionStateModel activeSessionState)
        {
            // Update writes a new row object built from the model, so it only changes a stored row
            // whose primary key matches.
            var state = new DBActiveSessionState(activeSessionState);
            DbWorker.Update(state);
        }

        #region metabolic profile

        public List<DBMetabolicProfile> GetMetabolicProfiles(string userLogin)
        {
            return DbWorker.GetAllWithChildren<DBMetabolicProfile>(x => x.UserLogin == userLogin);
        }

        public DBMetabolicProfile GetMetabolicProfile(string methabolicProfileKey, string userLogin = null)
        {
            // With no login given, the match is on the key alone.
            return userLogin == null
                ? DbWorker.Find<DBMetabolicProfile>(x => x.Key == methabolicProfileKey)
                : DbWorker.Find<DBMetabolicProfile>(x => x.UserLogin == userLogin && x.Key == methabolicProfileKey);
        }
        
        public void UpdateMetabolicProfile(DBMetabolicProfile profile)
        {
            DbWorker.Update(profile);
        }

        public void AddDbMetabolicProfile(DBMetabolicProfile metabolicProfile)
        {
            DbWorker.InsertOrReplace(metabolicProfile);
        }
        
        public void InsertOrReplaceAllMetabolicProfile(List<DBMetabolicProfile> profiles)
        {
            // Saves all the profiles, each with its children.
            DbWorker.InsertOrReplaceAllWithChildren(profiles);
        }

        /// <summary>
        /// Stamps LastSelectedDate with the current UTC time; returns false when no profile has the
        /// key.
        /// </summary>
        public bool UpdateMetabolicProfileUsageDate(string key)
        {
            var profile = DbWorker.Find<DBMetabolicProfile>(x => x.Key == key);

            if (profile == null)
            {
                return false;
            }

            profile.LastSelectedDate = DateTime.UtcNow;

            DbWorker.Update(profile);

            return true;
        }

        public void DeleteDbMetabolicProfile(string key)
        {
            // Looks up the profile by key and passes the result straight to Delete.
            var deleteAuxProfile = DbWorker.Find<DBMetabolicProfile>(x => x.Key == key);
            DbWorker.Delete(deleteAuxProfile);
        }

        #endregion

        public void DeleteZoneUserWorkoutByKey(string key)
        {
            // Matches on WorkoutKey, not on the row's own Key; every match is deleted.
            var userWorkouts = DbWorker.GetAllWithChildren<DBZoneUserWorkout>(x => x.WorkoutKey == key);
            foreach (var userWorkout in userWorkouts)
            {
                DbWorker.Delete(userWorkout);
            }
        }

        public DBWorkoutResults GetWorkoutResult(string userKey)
        {
            // The argument is compared with WorkoutInstanceKey.
            return DbWorker.Find<DBWorkoutResults>(t => t.WorkoutInstanceKey == userKey);
        }

        public DBWorkoutResults DeleteWorkoutResult(DBWorkoutResults workoutResultToDelete)
        {
            // Returns the same object it was given, after deleting it.
            DbWorker.Delete(workoutResultToDelete);
            return workoutResultToDelete;
        }

        public void SyncWorkoutResult(IEnumerable<DBWorkoutResults> items)
        {
            // Plain upsert of the rows, without children.
            DbWorker.InsertOrReplaceAll(items);
        }

        public void InsertOrReplaceWorkoutResult(DBWorkoutResults results)
        {
            DbWorker.InsertOrReplace(results);
        }
        #region Workout Helpers

        public DBWorkout FindWorkout(int id, bool includeAll) 
        {
            // includeAll is passed through unchanged as FindWithChildren's second argument.
            return DbWorker.FindWithChildren<DBWorkout>(id, includeAll);
        }

        public DBWorkout GetStrangthWorkoutById(int id)
        {
            // Returns null for a workout of the constant type, even when that id exists.
            return DbWorker.Find<DBWorkout>(x => x.Id == id && x.Type != UnconnectedCardioWorkoutType);
        }

        public bool IsWorkoutStarted(int id)
        {
            // True when any started user workout refers to the id.
            return DbWorker
                .GetAll<DBUserWorkout>(w => w.WorkoutId == id && w.IsStarted)
                .Any();
        }
        
        #endregion

        #region Activity

        public void SaveActivityType(WorkoutSessionType type)
        {
            // Reuses the stored row when there is one, so the table keeps a single row; the enum
            // is stored as an int.
            var currentType = GetLastActivityType()
                              ?? new SelectedActivityType();

            currentType.Type = (int)type;

            DbWorker.InsertOrReplace(currentType);
        }

        public SelectedActivityType GetLastActivityType()
        {
            // The first row, or null before any type has been saved.
            return DbWorker.GetAll<SelectedActivityType>(null).FirstOrDefault();
        }

        #endregion

        #region Private Methods 

        /// <summary>
        /// Each tag becomes a row tied to the workout id.
        /// </summary>
        private List<DBWorkoutTag> GetTags(Entities.Net.Workout.Workout workout)
        {
            var tags = new List<DBWorkoutTag>();

            foreach (var tag in workout.tags.ToListNotNull())
            {
                var dbTag = new DBWorkoutTag(tag, workout.id);
                tags.Add(dbTag);
            }

            return tags;
        }

        /// <summary>
        /// Exercise sequence numbers start at 1. An exercise repeated within the workout gets a
        /// replacement ExerciseId.
        /// </summary>
        private List<DBWorkoutExercise> GetWorkoutExercises(Entities.Net.Workout.Workout workout)
        {
            var workoutExercises = new List<DBWorkoutExercise>();

            var exerciseSequence = 1;
            foreach (var exercise in workout.exercises)
            {
                var dbExercise = new DBWorkoutExercise(exercise, workout.id, exerciseSequence++);
                // An exercise listed again in the same workout gets a key from its position too, so
                // each entry keeps its own row.
                if (workoutExercises.Any(e => e.ExerciseId == dbExercise.ExerciseId))
                {
                    // The replacement id is the hash of the anonymous pair of ExerciseId and
                    // Order. The check only compares with ids already added, which may themselves
                    // be replacements.
                    dbExercise.ExerciseId = new { dbExercise.ExerciseId, dbExercise.Order }.GetHashCode();
                }
                // Durations are built after any id replacement, so they carry the id that the
                // saved exercise row ends up with.
                dbExercise.Durations = GetWorkoutExerciseDurations(exercise.durations, dbExercise.ExerciseId);
                workoutExercises.Add(dbExercise);
            }

            return workoutExercises;
        }

        /// <summary>
        /// Durations are numbered from 0, so three durations get 0, 1 and 2, each tied to the given
        /// exercise id.
        /// </summary>
        private List<DBWorkoutExerciseDuration> GetWorkoutExerciseDurations(List<Entities.Net.Workout.Duration> durations, int exerciseId)
        {
            var workoutDurations = new List<DBWorkoutExerciseDuration>();

            var durationSequence = 0;
            foreach (var duration in durations)
            {
                var dbDuration = new DBWorkoutExerciseDuration(duration, exerciseId, durationSequence++);
                workoutDurations.Add(dbDuration);
            }

            return workoutDurations;
        }
        #endregion
    }
}
