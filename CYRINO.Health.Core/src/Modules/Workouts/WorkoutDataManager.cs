/*
 * Serves as the app's gateway to workout data. Templates, exercises, metabolic profiles and
 * results are read from the local database service and turned into browse view models and filter
 * groups. Strength and cardio entries share one id space of prefix, delimiter and number:
 * GetWorkouts and SetWorkoutId write that form, and AddPrefix rewrites filter items the same way,
 * so a filter item list can be passed back as the csv argument. A session starts in StartWorkout,
 * RepeatStrengthWorkout or AddZoneWorkoutSession, which register it as in progress. The finish
 * methods write a DBWorkoutResults record, clear the in-progress marker and hand some results to
 * WorkoutService for upload. Calls to the remote API first re-authorize when the SSO session has
 * expired, and _lastCustomworkoutCheck throttles how often the custom workout is fetched again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Message;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Health.Core.Modules.Workouts.Enums;
using CYRINO.Health.Core.Modules.Workouts.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.Filter;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Workouts
{
	/// <summary>
	/// Most public members pass through to IWorkoutDbService. The logic here sits in composite ids,
	/// filter building, session start and finish, result merging and syncing of metabolic profiles.
	/// </summary>
	public class WorkoutDataManager : IWorkoutDataManager, ICommonWorkoutDataManager
	{
		/// <summary>
		/// Time of the last remote custom workout check. It starts at DateTime.MinValue, so the
		/// first GetCustomWorkout call always fetches.
		/// </summary>
		DateTime _lastCustomworkoutCheck;
		/// <summary>
		/// Minutes a stored custom workout is reused before GetCustomWorkout deletes it and fetches
		/// again.
		/// </summary>
		readonly int CustomWorkoutCheckInterValInMinutes = 5;
		/// <summary>
		/// Compared against lowercased tag values, so "Bodyweight" and "BODYWEIGHT" both match.
		/// </summary>
		public const string BODYWEIGHT_TAG = "bodyweight";
		/// <summary>
		/// Prefix marking a strength workout in a composite id, as written by SetWorkoutId and
		/// AddPrefix and read by GetWorkouts.
		/// </summary>
		const string StrengthWorkoutPrefix = "s";
		/// <summary>
		/// Prefix marking a cardio (zone) workout template in a composite id.
		/// </summary>
		const string CardioWorkoutPrefix = "c";

		readonly IWorkoutApiService _apiService;

		/// <summary>
		/// Protected so derived managers can reach the database service directly.
		/// </summary>
		protected readonly IWorkoutDbService _dbService;

		readonly IMembershipService _membershipService;

		readonly IMvxMessenger _messenger;

		readonly ISettingsService _settings;

		/// <summary>
		/// Concrete service that reports the training data state, downloads training data and
		/// queues results for upload.
		/// </summary>
		readonly WorkoutService _workoutService;

		public WorkoutDataManager(IWorkoutApiService apiService, IWorkoutDbService dbService,
            IMembershipService membershipService, IMvxMessenger messenger, ISettingsService settings, WorkoutService workoutService)
		{
			_apiService = apiService;
			_dbService = dbService;
			_membershipService = membershipService;
			_messenger = messenger;
			_settings = settings;
			_workoutService = workoutService;
		}

		public DBWorkout GetWorkout(int id, bool includeAll = false)
		{
			return _dbService.FindWorkout(id, includeAll);
		}

		public bool IsWorkoutStarted(int workoutId)
		{
			return _dbService.IsWorkoutStarted(workoutId);
		}

		/// <summary>
		/// Returns strength and cardio items for the browse list. A non-empty csv limits the result
		/// to the listed composite ids, and an empty or null csv loads every active workout.
		/// Non-freeflow items come first, sorted by Name, and freeflow cardio items follow, also
		/// sorted by Name. Every item leaves with its composite WorkoutId set.
		/// </summary>
		public List<WorkoutItemBaseViewModel> GetWorkouts(string csv,
			WorkoutRequestType type = WorkoutRequestType.Both)
		{
			var workouts = new List<WorkoutItemBaseViewModel>();
			var freeflows = new List<WorkoutItemBaseViewModel>();

			List<DBWorkout> strangthWorkouts = null;
			List<DBZoneWorkoutTemplate> zoneWorkouts = null;

			if (!string.IsNullOrEmpty(csv))
			{
				var strangthIds = new List<int>();
				var zoneIds = new List<int>();
				// Each entry must be prefix, delimiter and integer. Entries with an unknown prefix
				// or a number that does not parse are skipped without error.
				foreach (var i in csv.ToStringArray())
				{
					// RemoveEmptyEntries means an entry that is only the prefix splits into one
					// part and fails the length check.
					var workoutIdPratials = i.Split(new[] { FilterArrayExtensions.PrefixDelimiter }, StringSplitOptions.RemoveEmptyEntries);
					if (workoutIdPratials.Length == 2 && int.TryParse(workoutIdPratials[1], out int key))
					{
						if (workoutIdPratials[0] == StrengthWorkoutPrefix)
						{
							strangthIds.Add(key);
						}
						else if (workoutIdPratials[0] == CardioWorkoutPrefix)
						{
							zoneIds.Add(key);
						}
					}
				}

				// The requested type is applied after parsing. For example, csv ids for strength
				// with type Cardio leave strangthWorkouts null, and no strength items are
				// returned.
				if (strangthIds.Count > 0)
				{
					if (type == WorkoutRequestType.Both || type == WorkoutRequestType.Strength)
					{
						var ids = strangthIds.ToArray();
						strangthWorkouts = _dbService.GetActiveWorkouts(ids);
					}
				}

				if (zoneIds.Count > 0 && (type == WorkoutRequestType.Both || type == WorkoutRequestType.Cardio))
				{
					var ids = zoneIds.ToArray();
					zoneWorkouts = _dbService.GetZoneWorkoutsTemplates(ids);
				}
			}
			else
			{
				strangthWorkouts = type == WorkoutRequestType.Both || type == WorkoutRequestType.Strength
					? _dbService.GetActiveWorkouts()
					: null;

				zoneWorkouts = type == WorkoutRequestType.Both || type == WorkoutRequestType.Cardio
					? _dbService.GetZoneWorkoutsTemplates()
					: null;

				// When loading everything, the first trainer workout template is taken out of the
				// cardio list. Remove drops only one match.
				if (zoneWorkouts?.FirstOrDefault(w => w.ZoneWorkout != null && w.ZoneWorkout.IsTrainerWorkout) != null)
				{
					zoneWorkouts.Remove(zoneWorkouts.FirstOrDefault(w => w.ZoneWorkout.IsTrainerWorkout));
				}
			}

			if (strangthWorkouts != null && strangthWorkouts.Count > 0)
			{
				workouts.AddRange(strangthWorkouts.Select(workout => new WorkoutItemViewModel(workout)));
			}

			if (zoneWorkouts != null && zoneWorkouts.Count > 0)
			{
				foreach (var zoneWorkout in zoneWorkouts)
				{
					// Freeflow templates are held back so they can be appended after the sorted
					// main list.
					if (zoneWorkout.ZoneWorkout.IsFreeflow)
					{
						freeflows.Add(new CardioWorkoutItemViewModel(zoneWorkout));
					}
					else
					{
						workouts.Add(new CardioWorkoutItemViewModel(zoneWorkout));
					}
				}
			}

			// Sorting the main list before appending keeps freeflow items at the end whatever
			// their names.
			workouts = workouts.OrderBy(w => w.Name).ToList();
			workouts.AddRange(freeflows.OrderBy(w => w.Name));

			SetWorkoutId(workouts);

			return workouts;
		}

	    /// <summary>
	    /// Writes prefix, delimiter and Id into each item's WorkoutId. For example, a Cardio item
	    /// with Id 7 becomes "c", the delimiter, then "7". A WorkoutType other than Cardio or
	    /// Strength gets an empty prefix, so its id starts with the delimiter.
	    /// </summary>
	    private void SetWorkoutId(List<WorkoutItemBaseViewModel> workouts)
	    {
            foreach(var workout in workouts)
	        {
	            var prefix = string.Empty;

	            switch (workout.WorkoutType)
	            {
	                case WorkoutType.Cardio:
	                    prefix = CardioWorkoutPrefix;
	                    break;
	                case WorkoutType.Strength:
	                    prefix = StrengthWorkoutPrefix;
	                    break;
	            }

                workout.WorkoutId = $"{prefix}{FilterArrayExtensions.PrefixDelimiter}{workout.Id}";
            }
	    }

	    /// <summary>
	    /// Returns null when no freeflow cardio template is stored.
	    /// </summary>
	    public WorkoutItemBaseViewModel GetFreeflowWorkout()
		{
			var zoneWorkoutTemplate = _dbService.GetFreeflowCardio();

			if (zoneWorkoutTemplate == null)
				return null;

			return new CardioWorkoutItemViewModel(zoneWorkoutTemplate);
		}

		/// <summary>
		/// The unconnected cardio workout is wrapped in WorkoutItemViewModel, not
		/// CardioWorkoutItemViewModel. Returns null when none is stored.
		/// </summary>
		public WorkoutItemBaseViewModel GetWithoutCardioMonitorWorkout()
		{
			var cardioWorkouts = _dbService.GetUnconnectedCardioWorkouts();

			if (cardioWorkouts == null)
				return null;

			return new WorkoutItemViewModel(cardioWorkouts);
		}

		/// <summary>
		/// Virtual so a derived manager can change how templates are looked up.
		/// </summary>
		public virtual DBZoneWorkoutTemplate GetZoneWorkoutTemplate(int templateId)
		{
			return _dbService.GetZoneWorkoutTemplate(templateId);
		}

		/// <summary>
		/// Looks the profile up for the current member's user name. When nothing is found it
		/// returns a new empty model, not null.
		/// </summary>
		public MetabolicProfileModel GetMetabolicProfile(string key)
		{
			var metabolicProfile =
				_dbService.GetMetabolicProfile(key, _membershipService.CurrentMember.LocalState?.UserName);
			return metabolicProfile != null ? new MetabolicProfileModel(metabolicProfile) : new MetabolicProfileModel();
		}

		/// <summary>
		/// Only configured profiles that have a LastSelectedDate count. The newest date wins, and
		/// null is returned when none has been selected.
		/// </summary>
		public MetabolicProfileModel GetLastUsedMetabolicProfile()
		{
			return GetMetabolicProfiles().Where(p => p.LastSelectedDate.HasValue).OrderByDescending(p => p.LastSelectedDate).FirstOrDefault();
		}

		public List<MetabolicProfileModel> GetMetabolicProfiles()
		{
		    // Profiles that are not IsConfigured are dropped, so both GetMetabolicProfiles and
		    // GetLastUsedMetabolicProfile ignore them.
		    return _dbService.GetMetabolicProfiles(_membershipService.CurrentMember.LocalState?.UserName).Select(p => new MetabolicProfileModel(p)).Where(mp => mp.IsConfigured).ToList();
		}

		public void AddMetabolicProfile(MetabolicProfileModel profile)
		{
			var entity = profile.GetDbModel();
			// Stamps the current user name so the per-user queries in this class find the new
			// profile.
			entity.UserLogin = _membershipService.CurrentMember.LocalState?.UserName;
			_dbService.AddDbMetabolicProfile(entity);
		}

		public bool UpdateMetabolicProfileUsageDate(MetabolicProfileModel profile)
		{
			return _dbService.UpdateMetabolicProfileUsageDate(profile.DBKey);
		}

		public void DeleteMetabolicProfile(string key)
		{
			_dbService.DeleteDbMetabolicProfile(key);
		}

        public void UpdateOrSaveLastUsedActivltyType(WorkoutSessionType type)
	    {
	        _dbService.SaveActivityType(type);
        }

	    public WorkoutSessionType GetLastSelectedActivityType()
	    {
	        var lastUsed = _dbService.GetLastActivityType();
	        // Falls back to WorkoutSessionType.Generic when no activity type has been saved yet.
	        return lastUsed != null ? (WorkoutSessionType)lastUsed.Type : WorkoutSessionType.Generic;
	    }

	    /// <summary>
	    /// Only Strength and Cardio have filter sets. WorkoutRequestType.Both, or any other value,
	    /// returns null.
	    /// </summary>
	    public async Task<List<FilterModel>> GetWorkoutFilters(WorkoutRequestType requestType)
		{
			if (requestType == WorkoutRequestType.Strength)
			{
				return await GetStrengthFilters();
			}
			if (requestType == WorkoutRequestType.Cardio)
			{
				return await GetCardioFilter();
			}

			return null;
		}

		/// <summary>
		/// Builds Duration and TargetArea groups for cardio templates on a thread-pool task. Any
		/// exception is logged by stack trace, and whatever had been added to the list by then is
		/// returned. Item ids leave with the cardio prefix.
		/// </summary>
		async Task<List<FilterModel>> GetCardioFilter()
		{
			var list = new List<FilterModel>();
			await Task.Run(() =>
			{
				try
				{
				    var workouts = _dbService.GetZoneWorkoutsTemplates();
                    // Trainer templates are excluded before counting, so the numbers match the
                    // list GetWorkouts shows without a csv.
                    workouts.RemoveAll(t => t.ZoneWorkout.IsTrainerWorkout);
					var cardioFilters = new[] { WorkoutFilter.Duration, WorkoutFilter.TargetArea };

					foreach (var filter in cardioFilters)
					{
						var workoutFilter = new FilterModel
						{
							Filters = new List<Filter>(),
							Name = filter.GetName(),
							Type = (int)filter
						};
						switch (filter)
						{
							case WorkoutFilter.Type:
								var zoneWorkouts = _dbService.GetAllZoneWorkouts(true);
								foreach (var zoneWorkout in zoneWorkouts)
								{
									var workoutTypeFilter = new Filter
									{
										Name = zoneWorkout.Name,
										Count = zoneWorkout.Workouts.Count,
										Items = (from t in zoneWorkout.Workouts select t.Id.ToString()).ToList()
									};
									workoutFilter.Filters.Add(workoutTypeFilter);
								}

								break;

							case WorkoutFilter.Duration:
								// Groups templates by Duration and names each group by dividing
								// the key by 60. For example, 1800 gives "30 Minutes" and 90 gives
								// "1.5 Minutes".
								var grouppedValues = from i in workouts group i by i.Duration;
								foreach (var group in grouppedValues)
								{
									var filterItem = new Filter
									{
										Name = $"{group.Key / 60f} Minutes",
										Count = group.Count(),
										Items = (from t in @group select t.Id.ToString()).ToList()
									};
									workoutFilter.Filters.Add(filterItem);
								}

								break;

							// Target area has one entry, "Total Body", that holds every
							// non-trainer template.
							case WorkoutFilter.TargetArea:
								var filterTotalBody = new Filter
								{
									Name = "Total Body",
									Count = workouts.Count,
									Items = (from t in workouts select t.Id.ToString()).ToList()
								};
								workoutFilter.Filters.Add(filterTotalBody);
								break;
						}

						// Groups are ordered by their text, so "30 Minutes" sorts before "5
						// Minutes".
						workoutFilter.Filters = (from i in workoutFilter.Filters orderby i.Name select i).ToList();
						list.Add(workoutFilter);
					}

					// Prefixing runs once, after all groups are built. Running it again would add
					// a second prefix.
					AddPrefix(list, CardioWorkoutPrefix);
				}
				catch (Exception e)
				{
					Logger.Error(e.StackTrace);
				}
			});

			return list;
		}

		/// <summary>
		/// Builds Duration, TargetArea, Difficulty and NoEquipment groups from the tags of active
		/// strength workouts, on a thread-pool task. Exceptions are logged, and the partly built
		/// list is returned. Item ids are given the strength prefix at the end.
		/// </summary>
		async Task<List<FilterModel>> GetStrengthFilters()
		{
			var list = new List<FilterModel>();
			await Task.Run(() =>
			{
				try
				{
					var workouts = _dbService.GetActiveWorkouts();
					// A deferred query over all workout tags. It is enumerated again for each
					// filter in the loop.
					var tags = from e in workouts from t in e.Tags select t;
					var strengthFilters = new[]
					{
						WorkoutFilter.Duration, WorkoutFilter.TargetArea, WorkoutFilter.Difficulty, WorkoutFilter.NoEquipment
					};
					for (int i = 0; i < strengthFilters.Length; i++)
					{
						var filter = strengthFilters[i];
						if (filter == WorkoutFilter.Equipment)
						{
							list.Add(GetEquipmentFilter());
							continue;
						}

						if (filter == WorkoutFilter.NoEquipment)
						{
							// The NoEquipment group reuses the equipment computation and keeps
							// only the bodyweight entry, under its own name and type.
							var bodyweightFilter = GetEquipmentFilter();
							bodyweightFilter.Name = "No equipment necessary";
							bodyweightFilter.Filters = new List<Filter>()
							{
								bodyweightFilter.Filters.FirstOrDefault(e => e.Name.ToLower() == BODYWEIGHT_TAG)
							};
							bodyweightFilter.Type = (int)WorkoutFilter.NoEquipment;
							list.Add(bodyweightFilter);
							continue;
						}

						var workoutFilter = new FilterModel
						{
							Name = filter.GetName(),
							Type = (int)filter,
							Filters = new List<Filter>()
						};

						// Takes distinct values of tags whose type equals the filter's member
						// name, sorted alphabetically.
						var tagValues = (from t in tags where t.type == filter.GetMember() select t.value).Distinct()
							.OrderBy(v => v)
							.ToList();

						// Moves the known levels to the front in order, leaving any other values
						// after them alphabetically. For example, [Advanced, Beginner, Expert,
						// Intermediate] becomes [Advanced, Beginner, Expert, Intermediate], then
						// [Intermediate, Advanced, Beginner, Expert], then [Beginner,
						// Intermediate, Advanced, Expert]. A level that is missing is skipped.
						if (filter == WorkoutFilter.Difficulty)
						{
							var newOrder = new[] { "Beginner", "Intermediate", "Advanced" };
							foreach (var level in newOrder.Reverse())
							{
								if (tagValues.Remove(level))
								{
									tagValues.Insert(0, level);
								}
							}
						}

						foreach (var tagValue in tagValues)
						{
							// A workout matches when any of its tags has this value, whatever the
							// tag's type.
							var k = (from e in workouts where e.Tags.Any(t => t.value == tagValue) select e.Id.ToString())
								.Distinct()
								.ToList();

							var filterItem = new Filter
							{
								Name = filter == WorkoutFilter.Duration ? $"{tagValue} Minutes" : tagValue,
								Items = k,
								Count = k.Count
							};
							workoutFilter.Filters.Add(filterItem);
						}

						list.Add(workoutFilter);
					}

					AddPrefix(list, StrengthWorkoutPrefix);
				}
				catch (Exception e)
				{
					Logger.Error(e.StackTrace);
				}
			});

			return list;
		}

	    /// <summary>
	    /// Rewrites every item id in place into the same prefix-delimiter-id form SetWorkoutId
	    /// gives list items, so filter selections can be compared with WorkoutId values.
	    /// </summary>
	    private void AddPrefix(List<FilterModel> items, string prefix)
	    {
            foreach (var filter in items)
            {
                foreach (var subfilter in filter.Filters)
                {
                    for (var i = 0; i < subfilter.Items.Count; i++)
                    {
                        subfilter.Items[i] = $"{prefix}{FilterArrayExtensions.PrefixDelimiter}{subfilter.Items[i]}";
                    }
                }
            }
        }

		/// <summary>
		/// Builds MuscleGroup and EquipmentGroup filters from the tags of active exercises on a
		/// thread-pool task. Unlike the workout filters, the exercise ids here are not prefixed.
		/// Exceptions are logged, and the list built so far is returned.
		/// </summary>
		public async Task<List<FilterModel>> GetExerciseFilters()
		{
			var list = new List<FilterModel>();

			await Task.Run(() =>
			{
				try
				{
					var exercises = _dbService.GetActiveExercises();

					var tags = from e in exercises from t in e.Tags select t;

					var filters = new[] { WorkoutFilter.MuscleGroup, WorkoutFilter.Equipment };

					for (var i = 0; i < filters.Length; i++)
					{
						var filter = filters[i];

						var workoutFilter = new FilterModel
						{
							Name = filter.GetName(),
							Type = (int)filter,
							Filters = new List<Filter>()
						};

						var tagValues = (from t in tags where t.Type == filter.GetMember() select t.Value).Distinct()
							.OrderBy(v => v)
							.ToList();

						foreach (var tagValue in tagValues)
						{
							var k = (from e in exercises where e.Tags.Any(t => t.Value == tagValue) select e.Id.ToString())
								.Distinct()
								.ToList();

							var filterItem = new Filter
							{
								Name = tagValue,
								Items = k
							};
							filterItem.Count = filterItem.Items.Count;
							workoutFilter.Filters.Add(filterItem);
						}

						list.Add(workoutFilter);
					}
				}
				catch (Exception e)
				{
					Logger.Error(e.StackTrace);
				}
			});

			return list;
		}

		/// <summary>
		/// Maps each equipment tag value to the ids of the strength workouts that use it. Ids are
		/// unprefixed here, because GetStrengthFilters prefixes the whole list later.
		/// </summary>
		FilterModel GetEquipmentFilter()
		{
			var equipmentFilter = new FilterModel
			{
				Filters = new List<Filter>(),
				Name = WorkoutFilter.Equipment.GetName(),
				Type = (int)WorkoutFilter.Equipment
			};

			var workouts = _dbService.GetActiveWorkouts();
			// Collects the exercise ids from every active workout's exercise list and loads only
			// those exercises.
			var workoutsIds = workouts.SelectMany(w => w.Exercises).Select(e => e.Id).ToArray();
			var exercises = _dbService.GetActiveExercises(workoutsIds);

			var tagValues = (from e in exercises from t in e.Tags where t.Type == WorkoutFilter.Equipment.GetMember() select t.Value).Distinct().ToList();

			foreach (var tagValue in tagValues)
			{
				var filterItem = new Filter { Name = tagValue };
				if (tagValue.ToLower() == BODYWEIGHT_TAG)
				{
					// An exercise counts as bodyweight when it has exactly one equipment tag whose
					// value is bodyweight.
					var exercisesIdsWithTag = exercises.Where(e =>
                        e.Tags.Count(t => t.Type.ToLower() == "equipment" && t.Value.ToLower() == BODYWEIGHT_TAG) == 1).Select(e => e.Id).ToList();
					// A workout goes under bodyweight only when all of its exercises qualify. All
					// returns true for an empty list, so a workout with no exercises is included.
					var wIds = workouts.Where(w => w.Exercises.All(e => exercisesIdsWithTag.Contains(e.Id)));
					filterItem.Items = wIds.Select(w => w.Id.ToString()).ToList();
					filterItem.Count = filterItem.Items.Count;
					equipmentFilter.Filters.Add(filterItem);
				}
				else
				{
					// For any other equipment, a workout is listed when at least one of its
					// exercises carries a tag with that value.
					var exercisesWithTag = (from e in exercises where e.Tags.Any(t => t.Value == tagValue) select e.Id).ToList();
					var w = from i in workouts where i.Exercises.Any(e => exercisesWithTag.Contains(e.Id)) select i;
					filterItem.Items = w.Select(i => i.Id.ToString()).ToList();
					filterItem.Count = filterItem.Items.Count;
					equipmentFilter.Filters.Add(filterItem);
				}
			}

			equipmentFilter.Filters = (from i in equipmentFilter.Filters orderby i.Name select i).ToList();

			return equipmentFilter;
		}

		public bool FavoriteWorkout(int workoutId, bool isFavorite = true)
		{
			return _dbService.SetFavoriteStrangthWorkout(workoutId, isFavorite);
		}

		public bool FavoriteZoneWorkoutTemplate(int zoneWorkoutTemplateId, bool isFavorite = true)
		{
			return _dbService.SetFavoriteCardioWorkout(zoneWorkoutTemplateId, isFavorite);
		}
		public List<DBWorkout> GetFavoriteWorkouts()
		{
			// Newest favourite first.
			return _dbService.GetFavoriteWorkouts().OrderByDescending(x => x.DateFavorited).ToList();
		}

		public List<DBZoneWorkoutTemplate> GetFavoriteZoneWorkoutsTemplates()
		{
			return _dbService.GetFavoriteZoneWorkoutsTemplates().OrderByDescending(x => x.DateFavorited).ToList();
		}

		public DBExercise GetExercise(int id)
		{
			return _dbService.GetExerciseById(id);
		}

		public List<DBExercise> GetAllExercises()
		{
			return _dbService.GetActiveExercises();
		}

		public List<DBWorkoutExercise> GetWorkoutExercises(int workoutId)
		{
			return _dbService.GetWorkoutExercises(workoutId);
		}

		public DBWorkoutExercise GetWorkoutExercise(int exerciseId)
		{
			return _dbService.GetWorkoutExercise(exerciseId);
		}

		public DBUserWorkoutSession GetWorkoutSessionInProgress()
		{
			return _dbService.GetWorkoutSessionInProgress();
		}

		/// <summary>
		/// Finds the in-progress strength session and loads its user workout by the session key.
		/// Returns null when no strength session is in progress.
		/// </summary>
		DBUserWorkout GetStrengthWorkoutInProgress()
		{
			var activeSessions =
				_dbService.GetWorkoutSessionInProgress(Health.Core.Enums.WorkoutType.Strength);
			return activeSessions == null ? null : _dbService.GetUserWorkoutByKey(activeSessions.Key);
		}

		/// <summary>
		/// Copies a stored workout template into a new user workout owned by the current member.
		/// Each template duration becomes a set holding its value and rest. The workout is saved,
		/// then registered as the in-progress session of the given type. Returns null when the
		/// template does not exist.
		/// </summary>
		public DBUserWorkout StartWorkout(int id, WorkoutType type = WorkoutType.Strength)
		{
			var fromDbWorkout = _dbService.FindWorkout(id, true);
			if (fromDbWorkout == null)
				return null;

			var userWorkout = new DBUserWorkout(fromDbWorkout,
				_membershipService.CurrentMember.LocalState?.UserName)
			{
				IsStarted = true,
				DateStarted = DateTime.UtcNow,
				DateCreated = DateTime.UtcNow,
				FirstName = _membershipService.CurrentMember.MemberFirstName,
				LastName = _membershipService.CurrentMember.MemberLastName
			};
			// The new workout's Key is read before saving, so the tag and exercise rows created
			// here link to it.
			userWorkout.Tags = fromDbWorkout.Tags.Select(t => new DBUserTag(t.type, t.value)
			{
				WorkoutKey = userWorkout.Key
			}).ToList();

			userWorkout.Exercises = fromDbWorkout.Exercises.Select(e => new DBUserExercise(e.Id, userWorkout.Key)
			{
				Sets = e.Durations.Select(d => new DBUserExerciseSet(d.Value, d.Rest)
				{
					ExerciseId = e.Id
				}).ToList()
			}).ToList();

			_dbService.SaveUserWorkout(userWorkout);
			_dbService.AddWorkoutSessionInProgress(userWorkout, type);

			return userWorkout;
		}

		/// <summary>
		/// Starts a new strength session that repeats a finished one. The stored result JSON is
		/// mapped back to a workout, and only sets marked completed are copied. A result record
		/// must exist for the key.
		/// </summary>
		public DBUserWorkout RepeatStrengthWorkout(string userWorkoutKey)
		{
			var workout = MapStrenghtWorkoutResult(GetWorkoutResults(userWorkoutKey));

			var newUserWorkout = new DBUserWorkout(workout, _membershipService.CurrentMember.LocalState?.UserName)
			{
				IsStarted = true,
				DateStarted = DateTime.UtcNow,
				DateCreated = DateTime.UtcNow,
				FirstName = _membershipService.CurrentMember.MemberFirstName,
				LastName = _membershipService.CurrentMember.MemberLastName
			};
			newUserWorkout.Tags = workout.Tags.ToListNotNull().Select(t => new DBUserTag(t.Type, t.Value)
			{
				WorkoutKey = newUserWorkout.Key
			}).ToList();

			newUserWorkout.Exercises = workout.Exercises.Select(e =>
			{
				var userexc = new DBUserExercise(e.ExerciseId, newUserWorkout.Key)
				{
					Sets = e.Sets.ToListNotNull().Where(s => s.IsCompleted).Select(s => new DBUserExerciseSet
					{
						Reps = s.Reps,
						Weight = s.Weight,
						ExerciseId = e.ExerciseId,
						Rest = s.Rest
					}).ToList()
				};

				// Each exercise's copied sets are saved as it is mapped, before the workout itself
				// is saved.
				if (!userexc.Sets.IsEmpty())
				{
					_dbService.SaveListExerciseSet(userexc.Sets);
				}
				return userexc;
			}).ToList();

			_dbService.SaveUserWorkout(newUserWorkout);
			_dbService.AddWorkoutSessionInProgress(newUserWorkout, WorkoutType.Strength);
			return newUserWorkout;
		}

		/// <summary>
		///     Call it if you wan't to finished and upload strength workout results to backend service
		/// </summary>
		/// <param name="userWorkoutKey"></param>
		/// <param name="rating"></param>
		/// <param name="comment"></param>
		public string FinishAndUploadCurrentStrengthWorkout(string userWorkoutKey, WorkoutRating rating, string comment)
		{
			var userWorkout = GetUserWorkout(userWorkoutKey);
			if (userWorkout == null)
			{
				return string.Empty;
			}
			var activityData = userWorkout.ToActivityData(_membershipService.CurrentMember);

		    var result = GetWorkoutResults(userWorkoutKey);
		    if (result == null) return activityData;
			result.WorkoutNotes = comment;
			result.WorkoutRating = (int) rating;
			result.WorkoutResult = activityData;

            // The record is stored before it is queued, so the upload works from data already
            // saved.
            _dbService.InsertOrReplaceWorkoutResult(result);
            _workoutService.AddWorkoutResultForUpload(result);

            return activityData;
		}

		/// <summary>
		/// Deletes the in-progress session's workout row by its type, then clears the in-progress
		/// marker. Any other type throws before the marker is cleared. The session service is
		/// finished only when it can be resolved.
		/// </summary>
		public void CancelCurrentWorkout()
		{
			var workoutInProgress = GetWorkoutSessionInProgress();
			if (workoutInProgress == null)
				return;

			switch (workoutInProgress.WorkoutType)
			{
				case WorkoutType.Cardio:
				case WorkoutType.WithoutHR:
					_dbService.DeleteZoneUserWorkoutByKey(workoutInProgress.Key);
					break;
				case WorkoutType.Strength:
					_dbService.DeleteUserWorkoutByKey(workoutInProgress.Key);
					break;
				default:
					throw new Exception($"{typeof(WorkoutType).Name}.{workoutInProgress.WorkoutType} is not supported.");
			}
			_dbService.ClearWorkoutInProgress(workoutInProgress.Key);

			// The session service is optional here. TryResolve skips the call when it is not
			// registered.
			if (Mvx.TryResolve(out IWorkoutSessionService workoutService))
				workoutService.FinishWorkoutSession(true);

			//Remove cached active session state
			DeleteActiveSessionState();
		}

        /// <summary>
        /// Does nothing when no user workout has this key.
        /// </summary>
        public void UpdateStrengthUserWorkout(string userWorkoutKey, WorkoutRating rating, string notes)
		{
			var userWorkout = GetUserWorkout(userWorkoutKey);
			if (userWorkout == null)
			{
				return;
			}

			UpdateUserWorkout(userWorkout, rating, notes);
		}

		/// <summary>
		/// Marks the in-progress strength workout and all of its exercises complete, saves them and
		/// writes a result record flagged as unsynced. Throws KeyNotFoundException when no strength
		/// session is in progress. The record is not queued for upload here;
		/// FinishAndUploadCurrentStrengthWorkout is the method in this class that queues a strength
		/// result.
		/// </summary>
		public void FinishStrengthUserWorkout(WorkoutType type)
		{
			var workoutInProgress = GetStrengthWorkoutInProgress();

			if (workoutInProgress == null)
				throw new KeyNotFoundException("Can't finish workout, not found any workout in progress state");

			workoutInProgress.Completed = true;
			workoutInProgress.IsStarted = false;
			workoutInProgress.DateEnded = DateTime.UtcNow;

			foreach (var userExercise in workoutInProgress.Exercises)
			{
				userExercise.DidComplete = true;
			}

			// The workout is saved with its completed state before the activity data is built from
			// it.
			_dbService.UpdateUserWorkout(workoutInProgress);

			var activityData = workoutInProgress.ToActivityData(_membershipService.CurrentMember);

			var record = new DBWorkoutResults
			{
				Name = workoutInProgress.Name,
				WorkoutInstanceKey = workoutInProgress.Key,
				WorkoutId = workoutInProgress.WorkoutId,
				UserLogin = _membershipService.CurrentMember.LocalState?.UserName,
				PartyId = _membershipService.CurrentMember.PartyId,
				WorkoutResult = activityData,
				WorkoutNotes = workoutInProgress.WorkoutNotes,
				WorkoutRating = (int) workoutInProgress.WorkoutRating,
				DateStarted = workoutInProgress.DateStarted,
				DateEnded = workoutInProgress.DateEnded,
				DateCreated = workoutInProgress.DateCreated,
				Type = type.ToString(),
				IsToServerSynced = false,
				TrackRoute = false,
				WorkoutGuidValreRix = workoutInProgress.WorkoutGuidValreRix,
				IsCustom = false
			};

			_dbService.InsertOrReplaceWorkoutResult(record);

			// The in-progress marker is cleared only after the result has been stored.
			_dbService.ClearWorkoutInProgress(workoutInProgress.Key);
		}

		public void UpdateCardioUserWorkout(string userWorkoutKey, WorkoutRating rating, string notes)
		{
			var userWorkout = GetZoneUserWorkout(userWorkoutKey, _membershipService.CurrentMember.LocalState?.UserName);
			if (userWorkout == null)
			{
				return;
			}
			UpdateUserWorkout(userWorkout, rating, notes);
		}

		/// <summary>
		/// Notes are trimmed of whitespace and newline characters, so "  good run\n" becomes "good
		/// run". Nothing is written when both the notes and the rating are unchanged.
		/// </summary>
		void UpdateUserWorkout(DBBaseWorkout workout, WorkoutRating rating, string notes)
		{
			notes = notes.Trim();
			notes = notes.Trim(Environment.NewLine.ToCharArray());

		    if (workout.WorkoutNotes == notes && workout.WorkoutRating == rating) return;

		    workout.WorkoutNotes = notes;
		    workout.WorkoutRating = rating;

		    _dbService.UpdateWorkoutSession(workout);
        }

		public DBUserWorkout GetUserWorkout(string key)
		{
			return _dbService.GetUserWorkoutByKey(key);
		}

	    public DBUserWorkout GetStartedUserWorkout(int workoutId)
	    {
	        return _dbService.GetStartedUserWorkout(workoutId);
	    }

        public void SaveUserExerciseSet(DBUserExerciseSet set)
		{
			_dbService.SaveExerciseSet(set);
		}

		public void DeleteUserExerciseSet(DBUserExerciseSet set)
		{
			_dbService.DeleteExerciseSet(set);
		}

		public void UpdateExerciseCompleteStatus(int userExerciseId, bool didComplete)
		{
			_dbService.UpdateExerciseCompleteStatus(userExerciseId, didComplete);
		}

		public void DeleteActiveSessionState()
		{
			_dbService.DeleteActiveSessionState();
		}

		/// <summary>
		/// Loads a cardio session on a thread-pool task without its inner data, then attaches the
		/// member's metabolic profile and, when found, the template's zone workout. Returns null
		/// when the session is not found.
		/// </summary>
		public async Task<ZoneWorkoutSessionModel> GetZoneWorkoutSessionModel(string workoutSessionKey)
		{
			return await Task.Run(() =>
			{
				var dbworkout = _dbService.GetZoneWorkoutSessionWithoutInnerData(workoutSessionKey,
					_membershipService.CurrentMember.LocalState?.UserName);
				if (dbworkout == null)
					return null;

				var profile = _dbService.GetMetabolicProfile(dbworkout.MetabolicProfileKey, _membershipService.CurrentMember.LocalState?.UserName);

				var zoneWorkoutTemplate = GetZoneWorkoutTemplate(dbworkout.WorkoutId);

				if (zoneWorkoutTemplate != null)
				{
					dbworkout.Workout = zoneWorkoutTemplate.ZoneWorkout;
				}

				dbworkout.MethabolicProfile = profile;

				return new ZoneWorkoutSessionModel(dbworkout);
			});
		}

		public void AddPauseResumeDataToWorkoutSession(PauseResume paused, string workoutSessionKey)
		{
			_dbService.AddPauseResumeDataToWorkoutSession(paused, workoutSessionKey);
		}

		public void AddLocationDataToWorkoutSession(LocationDataModel data, string workoutSessionKey)
		{
			_dbService.AddLocationDataToWorkoutSession(data, workoutSessionKey);
		}

		public void AddDBHeartRateData(int interpolatedHeartRate, string workoutSessionKey, double pauseDuration)
		{
			_dbService.AddDbHeartRateData(interpolatedHeartRate, workoutSessionKey, pauseDuration);
		}

		public void SaveActiveSessionState(ActiveSessionStateModel activeSessionState)
		{
			_dbService.SaveActiveSessionState(activeSessionState);
		}

		public void UpdateActiveSessionState(ActiveSessionStateModel activeSessionState)
		{
			_dbService.UpdateActiveSessionState(activeSessionState);
		}

		DBZoneUserWorkout GetZoneUserWorkout(string sessionWorkoutKey, string loginKey)
		{
			return _dbService.GetZoneWorkoutSession(sessionWorkoutKey, loginKey);
		}

		/// <summary>
		/// Reuses the stored custom workout until the interval has passed. For example, after a
		/// check at minute 0, a call at minute 3 returns the stored one and a call at minute 6
		/// fetches again. A refresh deletes the stored workout before fetching, so a failed fetch
		/// leaves none stored and returns null.
		/// </summary>
		public async Task<DBZoneWorkout> GetCustomWorkout()
		{
			var existing = _dbService.GetCustomWorkouts();
			var now = DateTime.Now;

			if (existing == null || _lastCustomworkoutCheck.AddMinutes(CustomWorkoutCheckInterValInMinutes) < now)
			{
				// The check time is set before the fetch, so a failed fetch is not retried until
				// the interval passes again. The exception is when no custom workout is stored,
				// since an empty store always triggers a fetch.
				_lastCustomworkoutCheck = now;
				if (existing != null)
				{
					_dbService.DeleteZoneWorkout(existing);
				}

				return await CheckForCustomWorkout();
			}
			return existing;
		}

		/// <summary>
		/// Re-authorizes when the SSO session has expired, asks the API for today's zone workouts
		/// and keeps only the first. The ids are then assigned locally, and the workout is stored
		/// as custom.
		/// </summary>
		async Task<DBZoneWorkout> CheckForCustomWorkout()
		{
			if (_membershipService.CurrentMember.LocalState.SessionStartDate.IsPassedSsoExpirationTime())
	        {
				await _membershipService.AuthorizeAsync(_membershipService.CurrentMember.PartyId);
			}

			var response = await _apiService.GetZoneUserWorkoutsAsync(_membershipService.CurrentMember.PartyId, DateTime.Now.Date,
					_membershipService.CurrentMember.LocalState.SsoId, CancellationToken.None);

			// Returns null on a network failure, a null result or an empty list. No retry happens
			// here.
			if (response.Status != NetworkStatus.Success || response.Result == null || !response.Result.Any())
				return null;

			var customWorkout = response.Result.FirstOrDefault();

			SetWorkoutIds(customWorkout);

			var dBworkout = new DBZoneWorkout(customWorkout, true)
			{
				CreatedDate = DateTime.Now
			};
			_dbService.InsertZoneWorkout(dBworkout);

			return dBworkout;
		}

		/// <summary>
		/// Builds ids from the number of days since 2000-01-01, and each template multiplies the
		/// running id by 10. With a day count of 100, for example, the workout gets 100. The first
		/// template gets 1010 and its segments 1011 and 1012. The next template gets 10130, and
		/// top-level segments continue from the last id used.
		/// </summary>
		private void SetWorkoutIds(ZoneWorkout workout)
		{
			var df = new DateTime(2000,1,1);
			var id = (DateTime.Now.Date - df).Days;

			workout.id = id++;

			foreach (var template in workout.workouts)
			{
				id *= 10;
				template.id = id++;

				foreach (var segment in template.segments)
				{
					segment.id = id++;
				}
			}

			foreach (var segment in workout.segments)
			{
				segment.id = id++;
			}
		}

		/// <summary>
		/// Creates and stores the database row for a new cardio session and registers it as in
		/// progress, as Cardio or WithoutHR. Returns the new session key.
		/// </summary>
		public string AddZoneWorkoutSession(ZoneWorkoutSessionModel workoutSession)
		{
			var dbworkout = new DBZoneUserWorkout()
			{
				UserLogin = _membershipService.CurrentMember.LocalState?.UserName,
				DateStarted = DateTime.UtcNow,
				WorkoutId = workoutSession.WorkoutTemplateId,
				Name = workoutSession.WorkoutTemplate != null ? workoutSession.WorkoutTemplate.WorkoutName : workoutSession.Name,
				DateCreated = DateTime.UtcNow,
				TrackRoute = workoutSession.TrackRoute,
				WithoutCardioMonitor = workoutSession.IsWithoutHeartRate,
				WorkoutGuidValreRix = workoutSession.WorkoutGuidValreRix,
				IsTrainerWorkout = workoutSession.IsTrainerWorkout,
		    };

			// The row's Key becomes the model's Id, so later calls keyed by session reach this
			// row.
			workoutSession.Id = dbworkout.Key;
			workoutSession.StartTime = DateTime.UtcNow;

			dbworkout = workoutSession.UpdateDbObject(dbworkout);

			_dbService.InsertOrReplaceZoneWorkoutSession(dbworkout);

			// Only sessions that use a heart rate monitor update the profile's usage date, which
			// is what GetLastUsedMetabolicProfile sorts by.
			if (!workoutSession.IsWithoutHeartRate)
			{
                _dbService.UpdateMetabolicProfileUsageDate(workoutSession.Profile.DBKey);
			}

			var type = WorkoutType.Cardio;
			if (workoutSession.IsWithoutHeartRate)
			{
				type = WorkoutType.WithoutHR;
			}

			_dbService.AddWorkoutSessionInProgress(dbworkout, type);

			return dbworkout.Key;
		}

		/// <summary>
		/// Marks the cardio session ended and computes its duration. When a session record is found
		/// by key, it builds the activity data and stores a result. The in-progress marker is
		/// cleared in both cases, and an empty string is returned when no record was found.
		/// </summary>
		public string FinishZoneWorkoutSession(string workoutSessionKey)
		{
			var dbworkout =
				_dbService.GetZoneWorkoutSession(workoutSessionKey, _membershipService.CurrentMember.LocalState?.UserName);

			var activityData = "";
			dbworkout.DateEnded = DateTime.UtcNow;
			dbworkout.Completed = true;
			dbworkout.Duration = dbworkout.GetDuration();

			_dbService.InsertOrReplaceZoneWorkoutSession(dbworkout);

			var workoutResult = _dbService.GetWorkoutSessionByKey(dbworkout.Key);
			if (workoutResult != null)
			{
				// The callback re-saves the session and deletes its raw heart rate samples. When
				// ToActivityData invokes it is decided there.
				activityData = dbworkout.ToActivityData(_membershipService.CurrentMember,() =>
				{
					_dbService.InsertOrReplaceZoneWorkoutSession(dbworkout);
					_dbService.DeleteDbHeartRateData(workoutSessionKey);
				});

				var workoutType = WorkoutType.Cardio;
				if (dbworkout.WithoutCardioMonitor)
				{
					workoutType = WorkoutType.WithoutHR;
				}

				AddNewWorkoutResults(dbworkout, activityData, workoutType, dbworkout.IsTrainerWorkout , dbworkout.TrackRoute);
			}

			_dbService.ClearWorkoutInProgress(dbworkout.Key);

			return activityData;
		}

		/// <summary>
		/// Re-saves an already finished cardio session, drops its heart rate samples, then
		/// refreshes its result record for upload.
		/// </summary>
		public void UpdateFinishedZoneWorkoutSession(string workoutSessionKey)
		{
			var dbworkout = _dbService.GetZoneWorkoutSession(workoutSessionKey, _membershipService.CurrentMember.LocalState?.UserName);

			_dbService.InsertOrReplaceZoneWorkoutSession(dbworkout);
			_dbService.DeleteDbHeartRateData(workoutSessionKey);
			UpdateWorkoutResult(dbworkout);
		}

		public DBWorkoutResults GetWorkoutResults(string userKey)
		{
			return _dbService.GetWorkoutResult(userKey);
		}

		/// <summary>
		/// Stores a result record flagged unsynced. Only Strength results are queued for upload
		/// from here, and IsCustom carries the trainer-workout flag.
		/// </summary>
		private void AddNewWorkoutResults(DBBaseWorkout workout, string result, WorkoutType type ,
			bool isTrainerWorkout = false , bool trackRoute = false)
		{
			var record = new DBWorkoutResults
			{
				Name = workout.Name,
				WorkoutInstanceKey = workout.Key,
				WorkoutId = workout.WorkoutId,
				UserLogin = _membershipService.CurrentMember.LocalState?.UserName,
				PartyId = _membershipService.CurrentMember.PartyId,
				WorkoutResult = result,
				WorkoutNotes = workout.WorkoutNotes,
				WorkoutRating = (int) workout.WorkoutRating,
				DateStarted = workout.DateStarted,
				DateEnded = workout.DateEnded,
				DateCreated = workout.DateCreated,
				Type = type.ToString(),
				IsToServerSynced = false,
				TrackRoute = trackRoute,
				WorkoutGuidValreRix = workout.WorkoutGuidValreRix,
				IsCustom = isTrainerWorkout
			};

			_dbService.InsertOrReplaceWorkoutResult(record);

			if (type == WorkoutType.Strength ) _workoutService.AddWorkoutResultForUpload(record);
		}

		/// <summary>
		/// Copies the workout's current notes and rating both into the stored result JSON and into
		/// the record's own columns. The record is marked unsynced and saved. When the JSON gives
		/// no model, the columns are still updated.
		/// </summary>
		private void UpdateWorkoutResult(DBBaseWorkout workout)
		{
			var record = _dbService.GetWorkoutResult(workout.Key);
			if (record != null)
			{
				var activityModel =
					JsonConvert.DeserializeObject<WorkoutActivityModel>(record.WorkoutResult);
				if (activityModel != null)
				{
					activityModel.Detail.Comments = workout.WorkoutNotes;
					activityModel.Detail.Rating = (int) workout.WorkoutRating;
					record.WorkoutResult = JsonConvert.SerializeObject(activityModel);
				}

				record.IsToServerSynced = false;
				record.WorkoutNotes = workout.WorkoutNotes;
				record.WorkoutRating = (int) workout.WorkoutRating;
				_dbService.InsertOrReplaceWorkoutResult(record);
			}
			_workoutService.AddWorkoutResultForUpload(record);
		}

		public void AddWorkoutResultForUpload(string workoutKey)
		{
			var record = _dbService.GetWorkoutResult(workoutKey);
			_workoutService.AddWorkoutResultForUpload(record);
		}

		/// <summary>
		/// Rebuilds a strength user workout from a stored result's activity JSON. When the JSON has
		/// no detail, only Name is set. The key, dates, notes and rating come from the record and
		/// the JSON, and the performer's age defaults to 0.
		/// </summary>
		public DBUserWorkout MapStrenghtWorkoutResult(DBWorkoutResults workoutResult)
		{
			var userWorkout = new DBUserWorkout
			{
				Name = workoutResult.Name
			};

			var activityModel = workoutResult.WorkoutResult.ToWorkoutActivityModel();
			if (activityModel?.Detail == null)
			{
				Logger.Error("activityModel null");
				return userWorkout;
			}

			userWorkout.Completed = activityModel.Detail.Completed;
			userWorkout.Key = workoutResult.WorkoutInstanceKey;
			userWorkout.DateCreated = activityModel.Detail.DateCreated;
			userWorkout.DateEnded = activityModel.Detail.DateEnded;
			userWorkout.DateStarted = activityModel.Detail.DateStarted;
			userWorkout.UserLogin = _membershipService.CurrentMember.LocalState?.UserName;
			userWorkout.Type = workoutResult.WorkoutType.ToString();
			userWorkout.WorkoutId = workoutResult.WorkoutId;
			userWorkout.WorkoutNotes = workoutResult.WorkoutNotes;
			userWorkout.WorkoutRating = (WorkoutRating) workoutResult.WorkoutRating;

		    var age = 0;
		    if (activityModel.ChannelsActivity.Performer.Age.HasValue)
		    {
		        age = activityModel.ChannelsActivity.Performer.Age.Value;
		    }
            userWorkout.Age = age;
			userWorkout.FirstName = activityModel.ChannelsActivity.Performer.FirstName;
			userWorkout.LastName = activityModel.ChannelsActivity.Performer.LastName;

			// The first event of the first channel is cast to the exercise event type. A null
			// event leaves tags and exercises unset.
			var gym = (ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents.ExerciseChannelEvent)
				activityModel.ChannelsActivity.Channels.Values.FirstOrDefault().Events.FirstOrDefault();

			if (gym != null)
			{
				userWorkout.Tags = gym.Tags.ToListNotNull().Select(t => new DBUserTag(t.Type, t.Value)
				{
					WorkoutKey = userWorkout.Key
				}).ToList();

				userWorkout.Exercises = gym.Exercises.Select(e => new DBUserExercise(e.Id, userWorkout.Key)
				{
					Sets = e.Sets.ToListNotNull().Select(s => new DBUserExerciseSet
					{
						Reps = s.Reps,
						Weight = s.Weight,
						ExerciseId = e.Id,
						Rest = s.Rest,
						IsCompleted = s.IsCompleted
					}).ToList()
				}).ToList();
			}

			return userWorkout;
		}

		/// <summary>
		/// Builds a cardio user workout straight from the record's columns, with Key left null.
		/// Only ExerciseType comes from the JSON, and the names are those of the current member.
		/// </summary>
		public DBZoneUserWorkout MapCardioWorkoutResult(DBWorkoutResults workoutResult)
		{
			var userWorkout = new DBZoneUserWorkout
			{
				Name = workoutResult.Name,
				Completed = workoutResult.Completed,
				TrackRoute = workoutResult.TrackRoute,
				Key = null,
				DateCreated = workoutResult.DateCreated,
				DateEnded = workoutResult.DateEnded,
				DateStarted = workoutResult.DateStarted,
				UserLogin = _membershipService.CurrentMember.LocalState?.UserName,
				Type = workoutResult.WorkoutType.ToString(),
				WorkoutId = workoutResult.WorkoutId,
				WorkoutNotes = workoutResult.WorkoutNotes,
				WorkoutRating = (WorkoutRating) workoutResult.WorkoutRating
			};


			var activityModel = workoutResult.WorkoutResult.ToWorkoutActivityModel();
			if (activityModel?.ChannelsActivity != null)
			{
				userWorkout.ExerciseType = activityModel.ChannelsActivity.Description;
			}

			userWorkout.FirstName = _membershipService.CurrentMember.MemberFirstName;
			userWorkout.LastName = _membershipService.CurrentMember.MemberLastName;
			return userWorkout;
		}

		public bool IsBelongToStrengthWorkout(int id)
		{
			return _dbService.GetStrangthWorkoutById(id) != null;
		}

		public bool IsBelongToCardioWorkoutWithHeartRateMonitor(int id)
		{
			return _dbService.GetZoneWorkoutById(id) != null;
		}

		public bool IsBelongToCardioWorkoutWithoutHeartRateMonitor(int id)
		{
			// Compares the id with the single stored unconnected cardio workout. Returns false
			// when none is stored.
			return _dbService.GetUnconnectedCardioWorkouts()?.Id == id;
		}

		public bool IsNeedToSyncTrainingData()
		{
			// Any state other than UpToDate means training data must be downloaded.
			return GetTrainingDataStateInfo() != TrainingDataStateInfo.UpToDate;
		}

		public Task<bool> FetchTrainingDataAsync()
		{
			return DownloadDataDictionaryAsync();
		}

		/// <summary>
		/// Downloads the member's results from the server. On success it merges them with the local
		/// results; on failure it uses local results only, in both cases carrying the network
		/// status. Removed records are hidden, and the newest DateEnded comes first. A cancelled
		/// token or a signed-out member after the download yields RequestCanceled.
		/// </summary>
		public async Task<ResponseWrapper<IEnumerable<DBWorkoutResults>>> GetMergedWorkoutSessionsAsync(
			CancellationToken token)
		{
			var networkResponse = await GetWorkoutSessionsAsync(token);

			if (token.IsCancellationRequested || _membershipService.CurrentMember == null)
			{
				return new ResponseWrapper<IEnumerable<DBWorkoutResults>>(NetworkStatus.RequestCanceled);
			}

			if (networkResponse.Success)
			{
				var onlySyncedWorkout = networkResponse.Result;
				var allWorkoutSessions = GetDbWorkoutSessions();
				// The merged sequence is a deferred query, evaluated when the caller enumerates
				// it.
				var merged = from i in GetMergedDBWorkoutSessions(allWorkoutSessions, onlySyncedWorkout)
					where !i.IsRemoved
					orderby i.DateEnded descending
					select i;
				return new ResponseWrapper<IEnumerable<DBWorkoutResults>>(networkResponse.Status, merged);
			}

			var dbOnly = from i in GetDbWorkoutSessions() where !i.IsRemoved orderby i.DateEnded descending select i;

			return new ResponseWrapper<IEnumerable<DBWorkoutResults>>(networkResponse.Status, dbOnly);
		}

		List<DBWorkoutResults> GetDbWorkoutSessions()
		{
			return _dbService.GetWorkoutResults(_membershipService.CurrentMember.PartyId);
		}

		async Task<ResponseWrapper<List<WorkoutResults>>> GetWorkoutSessionsAsync(CancellationToken token)
		{
			// Re-authorizes when the SSO session has expired, before the download uses the
			// member's SsoId.
			if (_membershipService.CurrentMember.LocalState.SessionStartDate.IsPassedSsoExpirationTime())
			{
				await _membershipService.AuthorizeAsync(_membershipService.CurrentMember.PartyId);
			}

			var networkResponse =
				await
					_apiService.DownloadWorkoutResultsAsync(_membershipService.CurrentMember.PartyId,
						_membershipService.CurrentMember.LocalState.SsoId, token)
						.ConfigureAwait(false);
			if (networkResponse.Status == NetworkStatus.Success)
			{
				return new ResponseWrapper<List<WorkoutResults>>(networkResponse.Status,
					networkResponse.Result);
			}

			return new ResponseWrapper<List<WorkoutResults>>(networkResponse.Status);
		}

		/// <summary>
		/// Keeps every local record and appends server records whose ResultKey is not held locally.
		/// For example, local {A, B} and server {B, C} give A and B from the local store and C from
		/// the server. Returns null when the server list is null.
		/// </summary>
		IEnumerable<DBWorkoutResults> GetMergedDBWorkoutSessions(List<DBWorkoutResults> dbWorkoutSessions,
			List<WorkoutResults> netWorkoutSessions)
		{
			if (netWorkoutSessions == null)
			{
				return null;
			}

			var outputOnly = netWorkoutSessions.Select(x => new DBWorkoutResults(x));
			if (dbWorkoutSessions == null)
			{
				return outputOnly;
			}

			var onlyresults = dbWorkoutSessions.Select(t => t.ResultKey);
			var result = from x in outputOnly where !onlyresults.Contains(x.ResultKey) select x;
			var merged = dbWorkoutSessions.ToList();
			merged.AddRange(result);

			return merged;
		}

		/// <summary>
		/// Soft delete: the record stays stored with IsRemoved set, which the merged lists filter
		/// out. Returns false when no record matches.
		/// </summary>
		public bool RemoveWorkout(string userKey)
		{
			var result = GetWorkoutResults(userKey);
			if (result != null)
			{
				result.IsRemoved = true;
				_dbService.InsertOrReplaceWorkoutResult(result);
				return true;
			}
			return false;
		}

		public void SyncDBWorkoutSessions(IEnumerable<DBWorkoutResults> items)
		{
			_dbService.SyncWorkoutResult(items);
		}

		/// <summary>
		/// Stamps the current user name on the record before storing it, and returns null when
		/// given null.
		/// </summary>
		public DBWorkoutResults UpdateDBWorkoutSession(DBWorkoutResults item)
		{
			if (item == null)
			{
				return null;
			}
			item.UserLogin = _membershipService.CurrentMember.LocalState?.UserName;
			_dbService.InsertOrReplaceWorkoutResult(item);
			return item;
		}

		public TrainingDataStateInfo GetTrainingDataStateInfo()
		{
			return _workoutService.DataStateInfo;
		}

		/// <summary>
		/// Publishes DatabaseReadyMessage and records the update time only when the download
		/// succeeds.
		/// </summary>
		public async Task<bool> DownloadDataDictionaryAsync(CancellationToken token = default(CancellationToken))
		{
			var result = await _workoutService.FetchTrainingDataAsync(token);
			if (result)
			{
				_messenger.Publish(new DatabaseReadyMessage(this, result));
				_settings.LastUpdateWorkoutTime = DateTime.Now;
			}
			return result;
		}

		/// <summary>
		/// Pulls the member's assessments from the server and stores them as metabolic profiles.
		/// Only those with exactly five zones and a non-empty id and type are kept, and each type
		/// keeps its newest assessment. An existing server-sourced profile whose Key equals the
		/// AssessmentID is updated, and a new one is created otherwise.
		/// </summary>
		async Task GetMetabolicProfilesAsync()
	    {
            if (_membershipService.CurrentMember == null)
                return;

            if (_membershipService.CurrentMember.LocalState.SessionStartDate.IsPassedSsoExpirationTime())
			{
				await _membershipService.AuthorizeAsync(_membershipService.CurrentMember.PartyId);
			}

			var networkResponse =
				await
					_apiService.GetAssessmentsAsync(_membershipService.CurrentMember.PartyId.ToString(),
						_membershipService.CurrentMember.LocalState.SsoId, CancellationToken.None);

			if (networkResponse.Status != NetworkStatus.Success || networkResponse.Result.IsEmpty())
			{
				return;
			}

			var mps = networkResponse.Result;

		    // Checked again because the member can sign out while the request is pending.
		    if (_membershipService.CurrentMember == null)
		    {
		        return;
		    }

		    // Local profiles are left out, so a server assessment can only update a profile that
		    // came from the server.
		    var dbProfiles = _dbService.GetMetabolicProfiles(_membershipService.CurrentMember.LocalState?.UserName)
		        .Where(p => p.IsLocalProfile == false)
                .ToList();
		    
            mps = (from p in mps where p.Zones != null && p.Zones.Count == 5 && p.AssessmentID.IsEmpty() == false && p.AssessmentType.IsEmpty() == false select p).ToListNotNull();
            // Sorting before grouping makes FirstOrDefault the newest of each type. For example,
            // two assessments of the same type keep only the later one.
            mps = (from p in mps orderby p.AssessmentDateTime descending group p by p.AssessmentType into g select g.FirstOrDefault()).ToList();

            if (mps.IsEmpty())
                return;

		    var dbmps = new List<DBMetabolicProfile>();

		    foreach (var op in mps)
		    {
                var db = dbProfiles.FirstOrDefault(r => r.Key == op.AssessmentID);

		        if (db != null)
		        {
		            db.Populate(op);
		        }
		        else
		        {
		            db = new DBMetabolicProfile(op)
		            {
		                UserLogin = _membershipService.CurrentMember.LocalState?.UserName
		            };
                }
		        // Every synced profile, new or updated, is flagged IsCustomProfile before the bulk
		        // save.
		        db.IsCustomProfile = true;
                dbmps.Add(db);
            }
		    
			_dbService.InsertOrReplaceAllMetabolicProfile(dbmps);
		}

		public async Task UpdateDbDateOnline()
		{
			await GetMetabolicProfilesAsync().ConfigureAwait(false);
		}

		/// <summary>
		/// Deletes the stored custom workout without resetting the check time. The next
		/// GetCustomWorkout still fetches, because an empty store always triggers a fetch.
		/// </summary>
		public void ClrearCustomWorkout()
		{
			var dBworkout = _dbService.GetCustomWorkouts();
			if (dBworkout != null)
			{
				_dbService.DeleteZoneWorkout(dBworkout);
			}
		}

	    /// <summary>
	    /// Requires a stored freeflow template, since GetFreeflowWorkout returns null without one.
	    /// </summary>
	    public int GetFreeFlowWorkoutTemplateId()
	    {
	        return GetFreeflowWorkout().Id;
	    }

	    /// <summary>
	    /// Requires a stored unconnected cardio workout, since GetWithoutCardioMonitorWorkout
	    /// returns null without one.
	    /// </summary>
	    public int GetWithoutCardioWorkoutTemplateId()
	    {
	        return GetWithoutCardioMonitorWorkout().Id;
	    }
	}
}
