/*
 * Builds the data behind a program's overview screen: a list of session groups with their lock
 * state, and a progress listing made of goal, measurement, weekly behavior-goal and
 * running-history items. All of it is read from the status details supplied by a program status
 * data manager. The model reads those details in the constructor, reads them again after a
 * successful sync and whenever the manager raises its change event, and removes that subscription
 * in Dispose. The progress listing is assembled on a background task in a fixed section order,
 * with each section gated by a feature toggle, and it returns an empty list on cancellation or on
 * any exception.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.MeasureItems;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session.Items;
using CYRINO.Health.Core.Services.Workout;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using CYRINO.ProgramService.Dto;
using Enumm = CYRINO.Health.Core.Modules.Programs.Enums;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
	/// <summary>
	/// The manager's event holds a reference to this instance until Dispose is called, so each
	/// instance should be disposed when its screen is finished with it.
	/// </summary>
	public class OverviewModel : IOverviewModel, IDisposable
	{
        protected IProgramStatusDataManager ProgramStatusManager { get; }
        public IUserProgramStatusDetailsModel StatusDetails { get; set; }
        /// <summary>
        /// Nothing is cached here; each access follows the current StatusDetails, so when the
        /// details are replaced, Program follows.
        /// </summary>
        public IProgramDetailsModel Program => this.StatusDetails.Program;

        public OverviewModel(IProgramStatusDataManager programStatusManager)
		{
            this.ProgramStatusManager = programStatusManager;
            // The subscription is made before the first read, so later changes replace
            // StatusDetails without any action from the caller.
            this.ProgramStatusManager.OnStatusDetailsChangedEvent += this.ProgramStatusManager_OnStatusDetailsChangedEvent;
            this.StatusDetails = this.ProgramStatusManager.GetStatusDetails();
        }

        public bool IsCoachingEnabled => this.Program.IsCoachingEnabled;
        public string LogoImage => this.Program.SessionPanelImageUrl;
        /// <summary>
        /// For example, a program named "Run 5K" gives "Run 5K Options".
        /// </summary>
        public string ActionMenuTitle => $"{Program.Name} Options";
	    public List<SessionItemViewModel> GetSessionGroupItems()
	    {
	        var groupItems = new List<SessionItemViewModel>();

	        // Groups are sorted ascending by OrderBy. The sorted sequence is lazy and is
	        // enumerated inside whichever case runs.
	        var orderedSessionGroups = this.Program.SessionGroups.OrderBy(sg => sg.OrderBy);
            // A progression type not listed in any case leaves the result as an empty list.
            switch (this.Program.ProgressionType)
            {
                // With this progression no item is disabled here; each group gets its own
                // completion progress.
                case ProgramProgressions.All:
                    groupItems = orderedSessionGroups.Select(sg => 
                        new SessionItemViewModel(sg, this.StatusDetails.GetSessionGroupCompletionProgress(sg.SessionGroupId))).ToList();
                    break;

                case ProgramProgressions.TimeLapse:
                case ProgramProgressions.DateSpecific:
                case ProgramProgressions.SessionComplete:
                case ProgramProgressions.SessionGroupComplete:
                    // Previous progress is null for the first group, so the first group is never
                    // disabled.
                    var previousSessionGroupProgress = (ProgressStatus?)null;

                    foreach (var sessionGroup in orderedSessionGroups)
                    {
                        var currentSessionGroupProgress = this.StatusDetails.GetSessionGroupCompletionProgress(sessionGroup.SessionGroupId);
	                    var sessionGroupItemViewModel =
	                        new SessionItemViewModel(sessionGroup, currentSessionGroupProgress);

	                    // Only a group that has not started can be locked, and only when the group
	                    // before it is not completed. For example, the states Completed,
	                    // InProgress, NotStarted disable the third group, while Completed,
	                    // Completed, NotStarted leave every group enabled.
	                    if (currentSessionGroupProgress.State == ProgressStatus.ProgressState.NotStarted)
	                    {
	                        if (previousSessionGroupProgress != null &&
	                            previousSessionGroupProgress.Value.State != ProgressStatus.ProgressState.Completed)
	                        {
	                            sessionGroupItemViewModel.Enabled = false;
	                        }
	                    }

	                    groupItems.Add(sessionGroupItemViewModel);
                        // Previous progress is updated for every group, enabled or not, so a
                        // not-started group locks the not-started groups that follow it one after
                        // another.
                        previousSessionGroupProgress = currentSessionGroupProgress;
                    }
                    break;
            }

	        return groupItems;
	    }
        public bool IsStatusExpired => this.ProgramStatusManager.IsStatusExpired;

        /// <summary>
        /// Only a Success result reloads StatusDetails from the manager; any other result keeps the
        /// details already held and is passed back to the caller.
        /// </summary>
        public virtual async Task<NetworkStatus> SyncronizeStatusAsync()
	    {
	        var result = await this.ProgramStatusManager.SyncronizeStatusAsync();

	        if (result == NetworkStatus.Success)
	        {
	            this.StatusDetails = this.ProgramStatusManager.GetStatusDetails();
	        }

	        return result;
	    }

        public virtual async Task<List<BaseProgressItemViewModel>> GetProgressListingAsync(CancellationToken token)
        {
            try
            {
                // If the token is already cancelled, the task does not run and the await throws
                // TaskCanceledException, which is caught below. Once the task is running,
                // cancellation is only noticed inside GetMeasureItems and GetRunItemsAsync.
                return await Task.Run(async () =>
                    {
                        var items = new List<BaseProgressItemViewModel>();

                        var features = this.Program.FeatureToggle;
                        if (features.HasProgramGoals)
                        {
                            var progressGoalItem = this.GetProgramGoalItem();
                            // The goal item is added only when it reports itself visible.
                            if (progressGoalItem.IsVisible)
                            {
                                items.Add(progressGoalItem);
                            }
                        }

                        if (features.HasMeasurements)
                        {
                            var measureSection = new ProgressHeaderItemViewModel
                            {
                                Name = "Measurements"
                            };

                            // This call is synchronous; it returns an empty list
                            // when cancellation was already requested, leaving the Measurements
                            // header with no items.
                            var measurementItems = this.GetMeasureItems(token, true);
                            // The Measurements header is added even when no measurement items
                            // follow it.
                            items.Add(measureSection);
                            items.AddRange(measurementItems);
                        }

                        if (features.HasSessionGroupGoals)
                        {
                            var behaviorGoalSection = new ProgressHeaderItemViewModel
                            {
                                Name = "Behavior Goals"
                            };

                            // The list is built synchronously and comes back sorted ascending by
                            // session group order. Reverse puts the highest order first, and the
                            // Behavior Goals header is added only when at least one week item
                            // exists.
                            var weekItems = this.GetWeekItemsAsync();
                            if (weekItems.Count > 0)
                            {
                                weekItems.Reverse();
                                items.Add(behaviorGoalSection);
                                items.AddRange(weekItems);
                            }
                        }

                        if (features.ShowRunningHistory)
                        {
                            // GetRunItemsAsync catches its own failures and returns an empty list,
                            // so a failure there drops the running sections without failing the
                            // rest of the listing.
                            var runItems = await this.GetRunItemsAsync(token);
                            if (runItems.Count > 0)
                            {
                                items.Add(new ProgressHeaderItemViewModel
                                {
                                    Name = "Miles Ran"
                                });

                                // The run list arrives newest first by end date, so the reversed
                                // distances give the chart oldest-first order.
                                items.Add(new ChartItemViewModel
                                {
                                    RunHistoryItems = runItems.Select(x => x.Distance).Reverse().ToList()
                                });

                                items.Add(new ProgressHeaderItemViewModel
                                {
                                    Name = "Run History"
                                });

                                items.AddRange(runItems);
                            }
                        }

                        return items;
                    },
                    token);
            }
            catch (TaskCanceledException ex)
            {
                Logger.Debug($"Task GetProgressListingAsync was canceled: {ex}");
                return new List<BaseProgressItemViewModel>();
            }
            catch (Exception ex)
            {
                // Any other failure while building sections is logged, and the whole listing is
                // replaced by an empty list.
                Logger.Error($"GetProgressListingAsync failed with exception: {ex}");
                return new List<BaseProgressItemViewModel>();
            }
        }

        protected virtual ProgramGoalItemViewModel GetProgramGoalItem()
        {
            // The goal and its session content are chosen before the null check because the
            // content lookup also handles a missing goal.
            var goalToDisplay = this.FindGoalToDisplay(this.StatusDetails.UserProgramGoals);
            var sessionContent = this.FindSessionContentForGoal(this.StatusDetails.Program.FindProgramSessionContent(ContentType.SetProgramGoal), goalToDisplay);

            // When no goal exists, the item is built from the program and status ids instead of a
            // goal. In both branches the last argument is true unless the program status is
            // Completed.
            if (goalToDisplay == null)
            {
                return new ProgramGoalItemViewModel(
                    this.StatusDetails.ProgramId,
                    this.StatusDetails.UserProgramStatusId,
                    sessionContent,
                    this.StatusDetails.Program.IsCoachingEnabled,
                    this.StatusDetails.CurrentStatus != Enumm.ProgramStatus.Completed);
            }

            return new ProgramGoalItemViewModel(
                goalToDisplay,
                sessionContent,
                this.StatusDetails.Program.IsCoachingEnabled,
                this.StatusDetails.CurrentStatus != Enumm.ProgramStatus.Completed);
        }

        private DBUserProgramGoal FindGoalToDisplay(List<DBUserProgramGoal> allGoals)
        {
            // Prefers the first goal linked to session content and falls back to the first goal of
            // any kind; an empty list gives null. For example, goals [A without content, B with
            // content] pick B.
            var userProgramGoal = allGoals.FirstOrDefault(x => x.SessionContentId != null);
            if (userProgramGoal == null)
            {
                userProgramGoal = allGoals.FirstOrDefault();
            }

            return userProgramGoal;
        }

        private SessionContentModel FindSessionContentForGoal(List<SessionContentModel> allSessionContents, DBUserProgramGoal goal)
        {
            // For a linked goal the content is matched by id, and if no content matches, the
            // result is null rather than the fallback. The fallback applies only when there is no
            // goal or the goal has no link.
            if (goal?.SessionContentId != null)
            {
                return allSessionContents.FirstOrDefault(s => s.SessionContentId == goal.SessionContentId.Value);
            }

            return allSessionContents.FirstOrDefault(s => s.ContentType == ContentType.SetProgramGoal);
        }

        protected List<BaseMeasureProgressItemViewModel> GetMeasureItems(CancellationToken token, bool isEditMeasureEnabled)
        {
            // When cancellation has already been requested, an empty list is returned without
            // building any items.
            if (token.IsCancellationRequested)
            {
                return new List<BaseMeasureProgressItemViewModel>();
            }

            var items = new List<BaseMeasureProgressItemViewModel>();

            foreach (var measurementItemViewModel in this.Program.Measurements)
            {
                // Measurement types other than these three produce no item. Each item receives the
                // same StatusDetails instance.
                switch (measurementItemViewModel.MeasurementType)
                {
                    case MeasurementType.Weight:
                        items.Add(
                            new MeasureProgressItemWeightViewModel(measurementItemViewModel, this.StatusDetails)
                            {
                                IsEditMeasureEnabled = isEditMeasureEnabled
                            }
                        );
                        break;
                    case MeasurementType.BodyFatPercentage:
                        items.Add(
                            new MeasureProgressItemBodyFatViewModel(measurementItemViewModel, this.StatusDetails)
                            {
                                IsEditMeasureEnabled = isEditMeasureEnabled
                            }
                        );
                        break;
                    case MeasurementType.Waist:
                        items.Add(
                            new MeasureProgressItemWaistViewModel(measurementItemViewModel, this.StatusDetails)
                            {
                                IsEditMeasureEnabled = isEditMeasureEnabled
                            }
                        );
                        break;
                }
            }

            return items;
        }


        protected virtual async Task<List<ProgressRunItemViewModel>> GetRunItemsAsync(CancellationToken token)
        {
            try
            {
                // The items built on the background task are sorted newest DateEnded first, with
                // ties broken by newest DateCreated.
                return (await Task.Run(async () =>
                    {
                        var runItems = new List<ProgressRunItemViewModel>();
                        if (token.IsCancellationRequested)
                        {
                            return runItems;
                        }

                        // Every session content in every group and session is flattened, and
                        // contents of type Workout are treated as runs.
                        var allSessionContents = this.Program.SessionGroups
                            .SelectMany(x => x.Sessions)
                            .SelectMany(x => x.SessionContent)
                            .ToList();
                        var allRunSessionContents = allSessionContents
                            .Where(x => x.ContentType == ContentType.Workout)
                            .ToList();

                        // Statuses are read fresh from the manager at call time rather than
                        // through the StatusDetails property.
                        var completedStatuses = this.ProgramStatusManager
                            .GetStatusDetails()
                            .SessionContentStatuses
                            .Where(sc => sc.IsCompleted);

                        // Keeps only completed statuses whose content id belongs to a workout
                        // content.
                        var completedRunStatuses = completedStatuses
                            .Where(cs => allRunSessionContents.Any(rc => rc.SessionContentId == cs.SessionContentId)).ToList();

                        // Cancellation is checked again before fetching workout results, which is
                        // the only awaited call inside this task.
                        if (token.IsCancellationRequested)
                        {
                            return runItems;
                        }

                        var completedWorkouts = await this.ProgramStatusManager
                            .GetWorkoutResultsForTasksAsync<ICardioWorkoutResult>(completedRunStatuses);

                        // create content item view models
                        foreach (var workout in completedWorkouts)
                        {
                            // The content name comes from the workout's matching status. If no
                            // status matches the workout, or the matched id is not a workout
                            // content, First throws and the outer catch returns an empty list for
                            // all runs.
                            var runItem = new ProgressRunItemViewModel(
                                allRunSessionContents.First(sc => sc.SessionContentId == this.GetWorkoutSessionContentId(completedRunStatuses, workout)).ContentName,
                                workout);

                            runItems.Add(runItem);
                        }

                        return runItems;
                    },
                    token))
                    .OrderByDescending(x => x.DateEnded.Ticks)
                    .ThenByDescending(x => x.DateCreated.Ticks)
                    .ToList();
            }
            catch (TaskCanceledException ex)
            {
                // Cancellation is logged only at debug level and gives an empty run list.
                Logger.Debug($"Task GetRunItemsAsync was canceled: {ex}");
                return new List<ProgressRunItemViewModel>();
            }
            catch (Exception ex)
            {
                Logger.Error($"GetRunItemsAsync failed with exception: {ex}");
                return new List<ProgressRunItemViewModel>();
            }
        }

        /// <summary>
        /// Returns the content id of the first completed status that has a metadata entry matching
        /// either the workout's remote key or its local key.
        /// </summary>
        private Guid GetWorkoutSessionContentId(IEnumerable<DBUserSessionContentStatus> completedStatuses, ICardioWorkoutResult workout)
        {
            return completedStatuses.First(
                    status => status.MetaData.Any(meta =>
                              this.IsWorkoutRemoteKey(meta, workout) ||
                              this.IsWorkoutLocalKey(meta, workout)))
                              .SessionContentId;
        }

        /// <summary>
        /// A metadata entry counts only when both its key name and its value match; the same value
        /// stored under the other key name does not match.
        /// </summary>
        private bool IsWorkoutRemoteKey(DBUserSessionContentMetaData metaData, ICardioWorkoutResult workout)
        {
            return metaData.Key == Constants.RemoteKey && metaData.Value == workout.RemoteKey;
        }

        private bool IsWorkoutLocalKey(DBUserSessionContentMetaData metaData, ICardioWorkoutResult workout)
        {
            return metaData.Key == Constants.LocalKey && metaData.Value == workout.LocalKey;
        }

        protected virtual List<ProgressWeekItemViewModel> GetWeekItemsAsync()
        {
            var weekItems = new List<ProgressWeekItemViewModel>();

            // Goals are walked highest OrderBy first. Because the final sort is stable, goals
            // whose groups share an Order keep this descending goal order.
            var goalsToDisplayDescending = this.StatusDetails.UserSessionGroupGoals.OrderByDescending(x => x.OrderBy).ToList();

            foreach (var sessionGroupGoal in goalsToDisplayDescending)
            {
                // A goal whose session group is missing gives a null sessionGroup, so its Title
                // and Order stay null.
                var sessionGroup = this.Program.SessionGroups.FirstOrDefault(x => x.SessionGroupId == sessionGroupGoal.SessionGroupId);
                var goalStatuses = this.GetGoalPerDayStatusesAsync(sessionGroupGoal);
                var weekItem = new ProgressWeekItemViewModel
                {
                    GoalText = sessionGroupGoal.GoalText,
                    Title = sessionGroup?.Name.ToLower(),
                    Days = goalStatuses,
                    Order = sessionGroup?.OrderBy
                };
                weekItems.Add(weekItem);
            }

            // A null Order sorts before every number, so week items without a matching session
            // group come first here and last after the caller reverses the list.
            return weekItems.OrderBy(x => x.Order).ToList();
        }

        private List<DailyStatsItemViewModel> GetGoalPerDayStatusesAsync(DBUserSessionGroupGoal goal)
        {
            // Each goal gets its own new set of seven day items, so no goal's updates leak into
            // another goal's days.
            var defaultDailyStats = this.CreateDefaultTrackGoalStatusItems();
            return this.GetUpdatedTrackGoalStatusItemsAsync(defaultDailyStats, goal);
        }

        private List<DailyStatsItemViewModel> CreateDefaultTrackGoalStatusItems()
        {
            // Produces days with Order 1 to 7, all set to None, and only the day with Order 7
            // marked IsLast.
            return Enumerable.Range(0, 7).Select(count => new DailyStatsItemViewModel
            {
                Order = count + 1,
                Status = BehaviorGoalStatus.None,
                IsLast = 6 == count
            }).ToList();
        }

        private List<DailyStatsItemViewModel> GetUpdatedTrackGoalStatusItemsAsync(List<DailyStatsItemViewModel> defaultDailyStats, DBUserSessionGroupGoal goal)
        {
            // A goal whose SessionGroupId matches no session group has no sessions, so all its days
            // stay None.
            var sessions = this.Program.SessionGroups.FirstOrDefault(x => x.SessionGroupId == goal.SessionGroupId)?.Sessions.ToList() ?? new List<SessionModel>();
            // Histories are sorted ascending by TrackingDate, so GetItemStatus matches the
            // earliest tracked history for a content.
            var histories = goal.GoalHistory.OrderBy(x => x.TrackingDate).ToList();

            foreach (var session in sessions)
            {
                // A session's OrderBy picks its day slot, for example OrderBy 3 updates index 2,
                // which is day 3. OrderBy must be between 1 and 7 to index the list. Sessions
                // without an OrderBy are skipped, and a later session with the same OrderBy
                // overwrites the earlier one.
                if (session.OrderBy != null)
                {
                    defaultDailyStats[session.OrderBy.Value - 1].Status = this.GetItemStatus(session, histories);
                }
            }

            return defaultDailyStats;
        }

        private BehaviorGoalStatus GetItemStatus(ISessionModel session, List<DBUserSessionGroupGoalHistory> histories)
        {
            // A session with no tracking content counts as Completed, and tracking content with no
            // history stays None.
            var trackContent = session.SessionContent.FirstOrDefault(c => c.ContentType == ContentType.TrackSessionGroupGoal);
            if (trackContent != null)
            {
                var history = histories.FirstOrDefault(h => h.SessionContentId == trackContent.SessionContentId);
                if (history != null)
                {
                    // Both sides are lower-cased, so the comparison ignores case: "Yes" gives
                    // Completed, while "no" or any other text gives Failed.
                    if (history.GoalResult.ToLowerInvariant() != "yes".ToLowerInvariant())
                    {
                        return BehaviorGoalStatus.Failed;
                    }

                    return BehaviorGoalStatus.Completed;
                }

                return BehaviorGoalStatus.None;
            }

            return BehaviorGoalStatus.Completed;
        }

        /// <summary>
        /// Archived programs are shown read-only.
        /// </summary>
        public bool IsReadOnlyMode => this.Program.State == ProgramStates.Archived;

        public bool HasProgressOverview => this.Program.HasProgressOverview;

        private void ProgramStatusManager_OnStatusDetailsChangedEvent(object sender, EventArgs e)
        {
            // Only this model's reference is replaced; item view models built earlier keep the
            // instance they were given.
            this.StatusDetails = this.ProgramStatusManager.GetStatusDetails();
        }

        public void Dispose()
        {
            // After this call, changes in the manager no longer update StatusDetails. Calling it a
            // second time has no further effect, because removing a handler that is not attached
            // does nothing.
            this.ProgramStatusManager.OnStatusDetailsChangedEvent -= this.ProgramStatusManager_OnStatusDetailsChangedEvent;
        }
    }
}
