/*
 * Uploads stored workout results in two stages. Each result is first posted to the training
 * server, which returns a result key, and custom results are then posted to the valrerix system.
 * Each stage has its own queue and busy flag, and a background drain loop starts only while that
 * flag is clear. The loops retry network-type failures with growing waits and save each success
 * through the database service. Every request first needs the member's local state and an SSO id,
 * which is refreshed when the session has expired.
 */
using Newtonsoft.Json;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Workouts
{
	using System;
	using System.Collections.Generic;
	using System.Net.Http;
	using System.Threading;
	using System.Threading.Tasks;
	using Entity.Net;
	using CYRINO.Health.Core.Enums;
	using CYRINO.Health.Core.Extensions;
	using Modules.Workouts.Services;
	using Modules.Workouts.Services.Entities.Db;
	using CYRINO.Health.Core.Services.Membership;

	/// <summary>
	/// Uploads workout results in two stages, first to the training server and then to the valrerix
	/// system, each through its own queue drained by a single background loop at a time.
	/// </summary>
	public class WorkoutsSyncronizer
	{
		#region Fields
		private readonly IWorkoutApiService _apiService;
		private readonly IWorkoutDbService _dbService;
		private readonly IMembershipService _membershipService;
		/// <summary>
		/// Busy flags for the two drain loops. Each is set in the synchronous start of its
		/// Try...Async method and cleared in its finally block, so a start request made while a
		/// loop runs is skipped.
		/// </summary>
		private bool _isToServerSyncing;
		private bool _isToValrerixSyncing;
		/// <summary>
		/// Each queue is also the lock object that guards its own Enqueue and Dequeue calls.
		/// </summary>
		private readonly Queue<DBWorkoutResults> _toServerQueue = new Queue<DBWorkoutResults>();
		private readonly Queue<DBWorkoutResults> _toValreRixQueue = new Queue<DBWorkoutResults>();

	    /// <summary>
	    /// Give-up limits for the drain loops. A failing item is abandoned once the attempt counter
	    /// exceeds this, which with 5 happens on the seventh retryable failure in a row.
	    /// </summary>
	    protected int TO_SERVER_MAX_ATTEMPTS = 5;
	    protected int TO_VALRERIX_MAX_ATTEMPTS = 5;
	    /// <summary>
	    /// Base wait in milliseconds. The back-off is MIN_DELAY_BETWEEN_ATTEMPTS * (2 &lt;&lt;
	    /// attempt), giving 2000, 4000, 8000 and so on, up to 64000 ms at attempt 5.
	    /// </summary>
	    protected int MIN_DELAY_BETWEEN_ATTEMPTS = 1000;
		#endregion

		#region Constructor
		public WorkoutsSyncronizer(IWorkoutApiService apiService, IWorkoutDbService dbService, IMembershipService membershipService)
		{
			_apiService = apiService;
			_dbService = dbService;
			_membershipService = membershipService;
		}
		#endregion

		#region Sync methods
		/// <summary>
		/// Queues the items, then starts whichever drain loops have work, and returns without
		/// waiting for any upload.
		/// </summary>
		public void Sync(List<DBWorkoutResults> itemsToSync)
		{
			AddItemsToQueue(itemsToSync);
			UploadIfNeeded();
		}

		/// <summary>
		/// Items without a ResultKey go to the server queue; items that already have a key go to
		/// the valrerix queue only if IsToServerSynced is false. Any other item is not queued. A null
		/// element throws, but items before it stay queued.
		/// </summary>
		public void AddItemsToQueue(List<DBWorkoutResults> itemsToSync)
		{
			foreach (var item in itemsToSync)
			{
				if(item == null)
				{
					throw new ArgumentNullException(nameof(itemsToSync), $"{nameof(WorkoutsSyncronizer)}: Collection cannot contain NULL value elements.");
				}
				if (string.IsNullOrEmpty(item.ResultKey))
				{
					lock (_toServerQueue)
					{
						_toServerQueue.Enqueue(item);
					}
				}
				else
				{
					if (!item.IsToServerSynced)
					{
						lock (_toValreRixQueue)
						{
							_toValreRixQueue.Enqueue(item);
						}
					}
				}
			}
			lock (_toServerQueue)
			{
				Logger.Trace($"Workout items to upload in queue: {_toServerQueue.Count}", LogLevel.Trace, "WorkoutLogsTag");
			}
		}

		public void UploadIfNeeded()
		{
			lock (_toServerQueue)
			{
				// The check and the start both run under the queue lock. TryUploadAsync sets
				// _isToServerSyncing before its first await, so the next caller to take the lock
				// already sees the flag set.
				if (!_isToServerSyncing && _toServerQueue.Count > 0)
				{
					// Do not wait for completion, no await is needed
					TaskHelper.RunNotAwaited(TryUploadAsync());
				}
			}
			lock (_toValreRixQueue)
			{
				if (!_isToValrerixSyncing && _toValreRixQueue.Count > 0)
				{
					// Do not wait for completion, no await is needed
					TaskHelper.RunNotAwaited(TryUploadValreRixAsync());
				}
			}
		}

		#endregion

		#region Sync workout data

		/// <summary>
		/// Returns the result at once if its activity data is present. Otherwise the result must
		/// already carry a server key, and the activity JSON is downloaded and saved. A missing
		/// member deletes the row and yields Undefined with a null result, and an SSO failure
		/// yields that status with no result.
		/// </summary>
		public async Task<ResponseWrapper<DBWorkoutResults>> LoadWorkoutResultDataAsync(DBWorkoutResults workoutResult)
		{
			// Has activity data already been downloaded?
			if (!string.IsNullOrEmpty(workoutResult.WorkoutResult))
				return new ResponseWrapper<DBWorkoutResults>(
				   NetworkStatus.Success, workoutResult);

			// Without a server key there is nothing to download, so this case throws instead of
			// returning a status.
			if (!workoutResult.IsToServerSynced || string.IsNullOrEmpty(workoutResult.ResultKey))
				throw new InvalidOperationException("Unable to load workout data for one that was not uploaded to server.");


			int partyId = workoutResult.PartyId;

			IMemberLocalState localState = _membershipService.GetMemberState(partyId);
			if (!IsWorkoutResultValidForCurrentUser(localState, workoutResult))
			{
				return new ResponseWrapper<DBWorkoutResults>(NetworkStatus.Undefined, null);
			}

			ResponseWrapper<string> ssoResponse = await TryGetSso(localState);
			if (ssoResponse.Status != NetworkStatus.Success)
			{
				return new ResponseWrapper<DBWorkoutResults>(ssoResponse.Status);
			}

			string ssoId = ssoResponse.Result;

			ResponseWrapper<string> response = await _apiService.DownloadWorkoutActivityAsync(workoutResult.ResultKey
				, partyId, ssoId, CancellationToken.None).ConfigureAwait(false);
			if (response.Status == NetworkStatus.Success)
			{
				workoutResult.WorkoutResult = response.Result;
				workoutResult.UserLogin = _membershipService.GetMemberState(partyId).UserName;
				// A local instance key is created only when none exists, so a later download keeps
				// the earlier key.
				if (string.IsNullOrEmpty(workoutResult.WorkoutInstanceKey))
				{
					workoutResult.WorkoutInstanceKey = Guid.NewGuid().ToString();
				}
				// Save the activity data
				_dbService.InsertOrReplaceWorkoutResult(workoutResult);
			}
			return new ResponseWrapper<DBWorkoutResults>(response.Status, workoutResult); ;
		}

		#endregion

		#region Sync workout queue
		/// <summary>
		/// Sets the flag synchronously, then runs the drain loop on the thread pool. Any exception
		/// is logged and turned into an empty result, and the finally block clears the flag so a
		/// later UploadIfNeeded can start the loop again.
		/// </summary>
		protected async Task<WorkoutsSyncResult> TryUploadAsync()
		{
			_isToServerSyncing = true;
			try
			{
				return await Task.Run(async () =>
					{
						return await UploadWithAttemptsAsync().ConfigureAwait(false);
					}).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				Logger.Error(ex.TraceMessage("Workouts upload failed"),LogLevel.Error, "WorkoutLogsTag");
				return new WorkoutsSyncResult();
			}
			finally
			{
				_isToServerSyncing = false;
			}
		}

		/// <summary>
		/// Follows the same pattern for the valrerix stage, but an exception is logged only by its
		/// stack trace and nothing is returned.
		/// </summary>
		protected async Task TryUploadValreRixAsync()
		{
			_isToValrerixSyncing = true;
			try
			{
				await Task.Run(async () =>
				{
					await UploadWithAttemptsToValreRixAsync().ConfigureAwait(false);
				}).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				Logger.Error(ex.StackTrace);
			}
			finally
			{
				_isToValrerixSyncing = false;
			}
		}

		/// <summary>
		/// Drains the server queue. A success resets the attempt counter. ServiceUnavailable,
		/// NotReachable or RequestCanceled puts the item back at the tail and waits, and any other
		/// status drops it from the queue. After each emptying the loop waits RerunDelay and
		/// repeats if new items arrived.
		/// </summary>
		private async Task<WorkoutsSyncResult> UploadWithAttemptsAsync()
		{
			do
			{
				var curAttempt = 0;
				while (_toServerQueue.Count > 0)
				{
					DBWorkoutResults itemToSync;
					lock (_toServerQueue)
					{
						itemToSync = _toServerQueue.Dequeue();
					}
					var response = await UploadWorkoutResultAsync(itemToSync);
					if (response.Success)
					{
						curAttempt = 0;
						Logger.Trace(
							$"Workout {itemToSync.Name} {itemToSync.WorkoutNotes} Uploded",LogLevel.Trace, "WorkoutLogsTag");
						continue;
					}

					Logger.Trace(
						$"Workout {itemToSync.Name} {itemToSync.WorkoutNotes} Failed {response.Status}",LogLevel.Trace, "WorkoutLogsTag");

					//try uploading again?
					if ((response.Status == NetworkStatus.ServiceUnavailable
						|| response.Status == NetworkStatus.NotReachable
						|| response.Status == NetworkStatus.RequestCanceled)
						)
					{
						//Give up
						if (curAttempt > TO_SERVER_MAX_ATTEMPTS)
						{
							// Giving up leaves the current item out of the queue and skips
							// RerunDelay; the remaining items wait for the next UploadIfNeeded.
							return new WorkoutsSyncResult();
						}
						lock (_toServerQueue)
						{
							_toServerQueue.Enqueue(itemToSync);
						}
						// After the first retryable failure curAttempt is 0, so the wait is 1000 *
						// 2 = 2000 ms. The counter is shared across items and resets only on a
						// success.
						await Task.Delay(MIN_DELAY_BETWEEN_ATTEMPTS * (2 << curAttempt));
						curAttempt++;
					}
				}
				await RerunDelay();
			} while (_toServerQueue.Count > 0);

			return new WorkoutsSyncResult();
		}

		/// <summary>
		/// Posts the stored result JSON. On success it keeps the server's key and saves the row,
		/// and custom workouts are also handed to the valrerix queue. The returned wrapper carries
		/// only the status.
		/// </summary>
		private async Task<ResponseWrapper<bool>> UploadWorkoutResultAsync(DBWorkoutResults workoutResult)
		{
			int partyId = workoutResult.PartyId;
			IMemberLocalState localState = _membershipService.GetMemberState(partyId);
			if (!IsWorkoutResultValidForCurrentUser(localState, workoutResult))
			{
				return new ResponseWrapper<bool>(NetworkStatus.Undefined, false);
			}

			ResponseWrapper<string> ssoResponse = await TryGetSso(localState);
			if (ssoResponse.Status != NetworkStatus.Success)
			{
				return new ResponseWrapper<bool>(ssoResponse.Status);
			}

            string ssoId = ssoResponse.Result;

			var response = await _apiService.UploadWorkoutResultsAsync(workoutResult.WorkoutResult,
				partyId, ssoId, CancellationToken.None).ConfigureAwait(false);
			if (response.Status == NetworkStatus.Success)
			{
				// Surrounding double quotes are stripped from the returned key, so a quoted 7f3a
				// is stored as 7f3a, and an unquoted key is left unchanged.
				workoutResult.ResultKey = response.Result.Trim('"');
				// Custom workouts remain not synced until valrerix accepts them; other workouts are
				// finished after this step.
				workoutResult.IsToServerSynced = !workoutResult.IsCustom;
				_dbService.InsertOrReplaceWorkoutResult(workoutResult);
				if (!workoutResult.IsToServerSynced)
				{
					// Add to the queue to upload to the valrerix system
					lock (_toValreRixQueue)
					{
						_toValreRixQueue.Enqueue(workoutResult);
						// Started inside the lock for the same reason as in UploadIfNeeded: the
						// busy flag is already set when this call returns.
						if (!_isToValrerixSyncing)
						{
							// Do not wait for completion, no await is needed
							TaskHelper.RunNotAwaited(TryUploadValreRixAsync());
						}
					}
				}
			}
			return new ResponseWrapper<bool>(response.Status);
		}

		/// <summary>
		/// Mirrors the server drain loop for the valrerix queue, with the same retry statuses,
		/// back-off and give-up rule, but without per-item logging.
		/// </summary>
		private async Task UploadWithAttemptsToValreRixAsync()
		{
			do
			{
				var curAttempt = 0;
				while (_toValreRixQueue.Count > 0)
				{
					DBWorkoutResults itemToSync;
					lock (_toValreRixQueue)
					{
						itemToSync = _toValreRixQueue.Dequeue();
					}
					var response = await UploadWorkoutResultToValreRixAsync(itemToSync);
					if (response.Success)
					{
						curAttempt = 0;
						continue;
					}

					//try uploading again?
					if ((response.Status == NetworkStatus.ServiceUnavailable
						 || response.Status == NetworkStatus.NotReachable
						 || response.Status == NetworkStatus.RequestCanceled)
						)
					{
						//Give up
						if (curAttempt > TO_VALRERIX_MAX_ATTEMPTS)
						{
							return;
						}
						lock (_toValreRixQueue)
						{
							_toValreRixQueue.Enqueue(itemToSync);
						}
						await Task.Delay(MIN_DELAY_BETWEEN_ATTEMPTS*(2 << curAttempt));
						curAttempt++;
					}
				}
				await RerunDelay();
			} while (_toValreRixQueue.Count > 0);
		}

		/// <summary>
		/// Sends the mapped rating, the note and the server key as trackingId for the workout's
		/// valrerix guid. Only a success sets IsToServerSynced, which marks a custom result
		/// finished.
		/// </summary>
		private async Task<ResponseWrapper<bool>> UploadWorkoutResultToValreRixAsync(DBWorkoutResults workoutResult)
		{
			int partyId = workoutResult.PartyId;
			IMemberLocalState localState = _membershipService.GetMemberState(partyId);
			if (!IsWorkoutResultValidForCurrentUser(localState, workoutResult))
			{
				return new ResponseWrapper<bool>(NetworkStatus.Undefined, false);
			}

			ResponseWrapper<string> ssoResponse = await TryGetSso(localState);
			if (ssoResponse.Status != NetworkStatus.Success)
			{
				return new ResponseWrapper<bool>(ssoResponse.Status);
			}

            string ssoId = ssoResponse.Result;

			var rating = MapValreRixRating(workoutResult.WorkoutRating);
			// new Guid throws FormatException when ResultKey is not in a Guid format. The
			// exception leaves the drain loop and is caught in TryUploadValreRixAsync, which ends
			// that run.
			var postFields = new
			{
				rating,
				note=workoutResult.WorkoutNotes,
				trackingId = new Guid(workoutResult.ResultKey)
			};

			var response = await _apiService.UploadWorkoutResultValrerixAsync(partyId
					, JsonConvert.SerializeObject(postFields)
					, workoutResult.WorkoutGuidValreRix
					, ssoId
					, CancellationToken.None).ConfigureAwait(false);
			if (response.Status == NetworkStatus.Success)
			{
				workoutResult.IsToServerSynced = true;
				_dbService.InsertOrReplaceWorkoutResult(workoutResult);
			}
			return new ResponseWrapper<bool>(response.Status);
		}

        /// <summary>
        /// When the result's party has no local member state, the row is deleted and false is
        /// returned. Callers then answer Undefined, a status the drain loops do not retry, so the
        /// item leaves its queue.
        /// </summary>
        private bool IsWorkoutResultValidForCurrentUser(IMemberLocalState memberLocalState, DBWorkoutResults workoutResult)
        {
            if (memberLocalState == null)
            {
                    _dbService.DeleteWorkoutResult(workoutResult);
                Logger.Error($"Invalid workoutResult. A member for workout result was not found.\n"
                    + $"The following {nameof(workoutResult)} have been deleted.\n"
                    + $"Info: id:{workoutResult.Id}\nname:{workoutResult.Name}");
                return false;
            }

            return true;
        }

		/// <summary>
		/// Maps the 1–5 app rating to valrerix's 2–4 scale: 1 and 2 give 2, 4 and 5 give 4, and 3 or
		/// any other value gives 3.
		/// </summary>
		private int MapValreRixRating(int rating)
		{
			switch (rating)
			{
				case 1:
				case 2:
					return 2;
				case 3:
					return 3;
				case 4:
				case 5:
					return 4;
				default:
					return 3;
			}
		}

		/// <returns>TotalHealth SSO ID</returns>
		private async Task<ResponseWrapper<string>> TryGetSso(IMemberLocalState memberState)
		{
			// The stored SSO id is used unless the session start has passed the expiry check; in
			// that case the member is re-authorized. A network failure passes its status through,
			// and a non-success authorization becomes Unauthorized. A new id is used here but not
			// saved by this method.
			string ssoId = memberState.SsoId;
			if (DateTimeHelper.IsPassedSsoExpirationTime(memberState.SessionStartDate))
			{
				var authorizationResult = await _membershipService.AuthorizeAsync(memberState.PartyId);
				if (authorizationResult.NetStatus != NetworkStatus.Success)
				{
					return new ResponseWrapper<string>(authorizationResult.NetStatus, string.Empty);
				}
				if (authorizationResult.AuthStatus == AuthorizationStatus.Success)
				{
					ssoId = authorizationResult.SsoId;
				}
				else
				{
					Logger.Error($"Unable to authorize user{memberState.UserName} for workout result.");
					return new ResponseWrapper<string>(NetworkStatus.Unauthorized, string.Empty);
				}
			}
			return new ResponseWrapper<string>(NetworkStatus.Success, ssoId);
		}

		/// <summary>
		/// Pause between drain passes. The outer do loop checks the queue again afterwards, so
		/// items added while the flag blocked new starts are picked up by the running loop.
		/// </summary>
		protected virtual async Task RerunDelay()
		{
			await Task.Delay(2500);
		}
		#endregion
	}
}
