/*
 * Drives the screen for one session group (week) of a program. It builds the task list from the
 * program status manager, keeps each item's completion and goal state in step with stored
 * statuses, and counts completed tasks against total tasks for the progress label. Messenger
 * handlers only store the latest goal, measure, survey and completion messages, and
 * ProcessMessages applies them when the screen appears. A votable item flagged by the status
 * manager opens a completion dialog that disables the other items, whose enabled states are cached
 * and later restored. When all counted tasks are complete, it unsubscribes and either completes
 * the program and replaces the overview with a recap, or shows a week congratulation and closes;
 * BlockOtherExecutions keeps these flows, taps and back presses from overlapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Messages;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.NavigationModels;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Messages;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Messages;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems.Messages;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskManagers;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Mobile.Util;
using CYRINO.ProgramService.Dto;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails
{
    /// <summary>
    ///     ViewModel for WeekDetailsView
    /// </summary>
    public class WeekDetailsViewModel : BaseWeekDetailsViewModel, IWeekDetailsScreen
    {
        private readonly IMvxMessenger _messenger;
        private int _dialogPosition;
        /// <summary>
        /// True while _itemsCache holds the enabled states captured before the first disable for
        /// the current dialog; EnableAllItems resets it so the next dialog takes a fresh snapshot.
        /// </summary>
        private bool _isItemsCacheUpdated;
        private bool _isVoiting;
        private int _completedTasks;
        /// <summary>
        /// Latest unprocessed message of each kind; a handler overwrites any earlier one, so if
        /// several of one type arrive before the screen appears only the last is handled.
        /// </summary>
        private GoalCreatedMessage _goalMessage;
        private MeasureMessage _measureMessage;
        private SurveyMessage _surveyMessage;
        private OnCompleteContentMessage _onCompleteContentMessage;

        /// <summary>
        /// Tokens are kept so Unsubscribe can detach each handler it attached in Subscribe.
        /// </summary>
        private MvxSubscriptionToken _tokenGoals;
        private MvxSubscriptionToken _tokenMeasures;
        private MvxSubscriptionToken _tokenSurvey;
        private MvxSubscriptionToken _tokenSlidingDialog;
        private MvxSubscriptionToken _tokenSlidingDialogConfirmed;
        private MvxSubscriptionToken _tokenOnCompleteContent;

        /// <summary>
        /// Set while a task opens, the program is being completed, a vote dialog is being prepared
        /// or back is handled; taps, can-execute checks and back presses return early while it is
        /// true.
        /// </summary>
        public bool BlockOtherExecutions { get; protected set; }

        /// <summary>
        /// Delay in milliseconds between one popup closing, or a screen transition, and the next UI
        /// change.
        /// </summary>
        private readonly int TimeBeforeShowPopup = 500;

        /// <summary>
        /// Maps element Position to its IsEnabled value as it was before a voting dialog disabled
        /// the list.
        /// </summary>
        private readonly Dictionary<int, bool> _itemsCache = new Dictionary<int, bool>();

        public override IWeekDetailsTaskManager TaskManager { get; } = new WeekDetailsTaskManager();

        public WeekDetailsViewModel(IMvxMessenger messenger, IProgramsManager programsManager)
            : base(programsManager)
        {
            _messenger = messenger;
        }

        /// <summary>
        /// UpdateWeekDetails reads StatusDetails and Parameter, so it runs after the base
        /// initialization; subscribing first means messages sent from screens opened later are
        /// captured.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            Subscribe();
            UpdateWeekDetails();
        }

        /// <summary>
        /// If the token for this method is cancelled while the stored messages are processed, the
        /// refresh and voting steps are skipped.
        /// </summary>
        public override async void ScreenAppeared()
        {
            var token = TokensController.GetCToken(nameof(ScreenAppeared));

            await ProcessMessages();

            if (token.IsCancellationRequested)
                return;

            // An expired status triggers a full refresh instead of voting; the IsRefreshing check
            // avoids starting a second refresh while one is running.
            if (ProgramStatusManager.IsStatusExpired && !IsRefreshing)
            {
                IsRefreshing = true;
                await Refresh();
                IsRefreshing = false;
            }
            else
            {
                await DoVoting();
            }
        }

        /// <summary>
        ///     Process messages received by the viewmodel
        ///     All messages must be handled here!
        /// </summary>
        public async Task ProcessMessages()
        {
            // Messages are handled in a fixed order (goal, measure, survey, completion), and each
            // stored message is cleared only after its handling has been awaited.
            if (_goalMessage != null)
            {
                await UpdateGoalItems(_goalMessage.HealthyGoalType, _goalMessage.GoalText);
                _goalMessage = null;
            }

            if (_measureMessage != null)
            {
                // Only measure items are re-read from stored statuses, then progress is recounted
                // for SelectedTask.
                UpdateItemsCompletionStatus<TaskListItemMeasaureViewModel>(Tasks);
                await OnCompleteContent();
                _measureMessage = null;
            }

            if (_surveyMessage != null)
            {
                UpdateItemsCompletionStatus<TaskListItemSurveyViewModel>(Tasks);
                await OnCompleteContent();
                _surveyMessage = null;
            }

            if (_onCompleteContentMessage != null)
            {
                await HandleOnCompleteContentMessage(_onCompleteContentMessage);
                _onCompleteContentMessage = null;
            }
        }

        private async Task UpdateGoalItems(HealthyGoalType goalType, string goalText)
        {
            switch (goalType)
            {
                case HealthyGoalType.Program:
                {
                    var trackAction = $"Come to '{"Program Goal Set Confirmation"}'";
                    AnalyticsEx.TrackAction(trackAction, "Program Goal Set Confirmation");

                    // The goal type is cast to ContentType to find the matching set-goal item; if
                    // none matches, task is null and the title starts with an empty name.
                    var task = Tasks.OfType<TaskListItemSetGoalViewModel>().FirstOrDefault(x => x.ContentType == (ContentType) goalType);
                    var pageIsClosed = await NavigationService.Navigate<GoalSetConfirmationViewModel, InfoInterrupterParams, BooleanInterrupterResult>(new InfoInterrupterParams
                    {
                        Title = $"{task?.ContentName} is set!",
                        Body = goalText
                    });

                    // Goal statuses are refreshed only when the confirmation page reports success,
                    // after a pause that lets the page close before the list changes.
                    if (pageIsClosed.Success)
                    {
                        await Task.Delay(TimeBeforeShowPopup).ConfigureAwait(false);
                        UpdateProgramGoalStatuses(Tasks);
                    }
                    break;
                }
                case HealthyGoalType.SessionGroup:
                {
                    var trackAction = $"Come to '{"Behaviour Goal Set Confirmation"}'";
                    AnalyticsEx.TrackAction(trackAction, "Behaviour Goal Set Confirmation");

                    var pageIsClosed = await NavigationService.Navigate<GoalSetConfirmationViewModel, InfoInterrupterParams, BooleanInterrupterResult>(new InfoInterrupterParams
                    {
                        Title = "Your goal is set!",
                        Body = goalText
                    });

                    if (pageIsClosed.Success)
                    {
                        await Task.Delay(TimeBeforeShowPopup).ConfigureAwait(false);
                        UpdateSessionGroupGoalStatuses(Tasks);
                    }
                    break;
                }
                default:
                    // Only program and session-group goals are handled; any other type throws
                    // before OnCompleteContent runs.
                    throw new ArgumentOutOfRangeException(nameof(goalType), goalType, null);
            }

            await OnCompleteContent();
        }

        /// <summary>
        /// Each handler only records its message or re-enables items; the work for stored messages
        /// happens in ProcessMessages.
        /// </summary>
        private void Subscribe()
        {
            _tokenGoals = _messenger.Subscribe<GoalCreatedMessage>(GoalCreated);
            _tokenMeasures = _messenger.Subscribe<MeasureMessage>(MeasuresDefined);
            _tokenSurvey = _messenger.Subscribe<SurveyMessage>(SurveyDefined);
            _tokenSlidingDialog = _messenger.Subscribe<SlidingDialogPressedAnyButtonMessage>(SlidingDialogPressedAnyButton);
            _tokenSlidingDialogConfirmed = _messenger.Subscribe<SlidingDialogConfirmedMessage>(SlidingDialogConfirmed);
            _tokenOnCompleteContent = _messenger.Subscribe<OnCompleteContentMessage>(OnCompleteContentMessageRecieved);
        }

        private void Unsubscribe()
        {
            _messenger.Unsubscribe<GoalCreatedMessage>(_tokenGoals);
            _messenger.Unsubscribe<MeasureMessage>(_tokenMeasures);
            _messenger.Unsubscribe<SurveyMessage>(_tokenSurvey);
            _messenger.Unsubscribe<SlidingDialogPressedAnyButtonMessage>(_tokenSlidingDialog);
            _messenger.Unsubscribe<SlidingDialogConfirmedMessage>(_tokenSlidingDialogConfirmed);
            _messenger.Unsubscribe<OnCompleteContentMessage>(_tokenOnCompleteContent);

            // Clears the selection along with the subscriptions.
            SelectedTask = null;
        }

        public override string WeeklyProgress
        {
            // For example, 3 completed of 5 counted tasks gives "3/5 complete";
            // UpdateWeekStatusInfo raises this property after both counts are set.
            get { return $"{CompletedTasks}/{TotalTasks} complete"; }
        }

        /// <summary>
        /// True while a voting dialog is shown; DoVoting returns early while it is set, and
        /// EnableAllItems clears it.
        /// </summary>
        public bool IsVoiting
        {
            get => _isVoiting;
            set => SetProperty(ref _isVoiting, value);
        }

        public int CompletedTasks
        {
            get => _completedTasks;
            set => SetProperty(ref _completedTasks, value);
        }

        public int DialogPosition
        {
            get => _dialogPosition;
            // Raises the change on every assignment, even when the value is unchanged, unlike
            // SetProperty.
            set
            {
                _dialogPosition = value;
                RaisePropertyChanged(nameof(DialogPosition));
            }
        }

        public override void UpdateWeekDetails()
        {
            // sessionGroup is null if the parameter's id is not in the program; the analytics
            // title then has an empty theme and the task manager receives null.
            var sessionGroup = StatusDetails.Program.SessionGroups.FirstOrDefault(x => x.SessionGroupId == Parameter.SessionGroupId);
            AnalyticsTitle = $"Program:{StatusDetails.Program.Name}:{sessionGroup?.Theme}";
            Analytics.TrackView(AnalyticsTitle);

            var allTasks = TaskManager.GetAllTasksForGroup(ProgramStatusManager, sessionGroup);

            //update these to reflct current completion statuses
            var allSelectableTasks = allTasks.Where(t => t is TaskListItemVotableViewModel
                                    || t is TaskListItemMeasaureViewModel 
                                    || t is TaskListItemSurveyViewModel
                                    || t is TaskListItemTrainingRunViewModel)
                                .ToList();
            // Only votable, measure, survey and training-run items take their completion from
            // stored statuses here; goal items are set by the two goal methods below.
            UpdateItemsCompletionStatus(allSelectableTasks);

            UpdateSessionGroupGoalStatuses(allTasks);
            UpdateProgramGoalStatuses(allTasks);

            // Tasks is replaced with a new list after the items are updated, and the counts are
            // then computed from it.
            Tasks = new List<BaseListItemElementViewModel>(allTasks);
            UpdateWeekStatusInfo();
        }

        private void UpdateItemsCompletionStatus<T>(IEnumerable<BaseListItemElementViewModel> tasks)
            where T : BaseTaskListItemViewModel
        {
            // Narrows the list to items of type T and reuses the general overload, so only those
            // items are re-read.
            var allSelectableTasksGeneric = tasks.OfType<T>().Cast<BaseListItemElementViewModel>().ToList();
            UpdateItemsCompletionStatus(allSelectableTasksGeneric);
        }

        private void UpdateItemsCompletionStatus(IEnumerable<BaseListItemElementViewModel> tasks)
        {
            // Items are matched to statuses by SessionContentId; an item with no status, or whose
            // status has no CompletionDate, is marked not completed.
            var tasksToUpdate = tasks.OfType<BaseTaskListItemViewModel>().ToList();

            var statuses = ProgramStatusManager.GetStatusDetails().GetStatusesForGroup(Parameter.SessionGroupId);
            tasksToUpdate.ForEach(item =>
            {
                if (item == null)
                    return;
                var itemStatus = statuses.FirstOrDefault(x => x.SessionContentId == item.Model?.SessionContentId);
                var isDailyTaskCompleted = itemStatus?.CompletionDate != null;
                item.IsDailyTaskCompleted = isDailyTaskCompleted;
            });
        }

        /// <summary>
        /// The set-week-goal item is marked completed with the goal text when the user has a goal
        /// for this session group; each track-week-goal item is marked updated when that goal's
        /// history has an entry for its SessionContentId.
        /// </summary>
        private void UpdateSessionGroupGoalStatuses(List<BaseListItemElementViewModel> tasks)
        {
            //set Goal completed if any
            var setGoalItem = tasks.OfType<TaskListItemSetWeekGoalViewModel>().FirstOrDefault();
            // Without a set-week-goal item, the track-goal items are also left unchanged.
            if (setGoalItem == null)
                return;
            var sessionGroupGoal = StatusDetails.UserSessionGroupGoals.FirstOrDefault(g => g.SessionGroupId == Parameter.SessionGroupId);
            setGoalItem.SetGoalCompleted(sessionGroupGoal != null, sessionGroupGoal?.GoalText);

            //set track goal progress updated
            var trackGoalItems = tasks.Where(t => t is TaskListItemTrackWeekGoalViewModel);
            foreach (var item in trackGoalItems)
            {
                var trackWeekGoalViewModel = (TaskListItemTrackWeekGoalViewModel)item;
                var isItemUpdatedToday = sessionGroupGoal != null && sessionGroupGoal.GoalHistory.Any(gh =>
                    gh.SessionContentId == trackWeekGoalViewModel.Model.SessionContentId);
                trackWeekGoalViewModel.Update(sessionGroupGoal?.GoalText, isItemUpdatedToday);
            }
        }

        private void UpdateProgramGoalStatuses(IEnumerable<BaseListItemElementViewModel> tasks)
        {
            // The program goal is matched by the item's SessionContentId, not by session group.
            var programGoalItem = tasks?.OfType<TaskListItemSetProgramGoalViewModel>().FirstOrDefault();
            if (programGoalItem == null)
                return;
            var programGoal = StatusDetails.UserProgramGoals.FirstOrDefault(pg => pg.SessionContentId == programGoalItem.Model.SessionContentId);
            programGoalItem.SetGoalCompleted(programGoal != null, programGoal?.GoalText);
        }

        public override ICommand CloseCommand
        {
            get
            {
                // A new command wrapping OnBackPressed is created on every get.
                return new AlbevanAsyncCommand(OnBackPressed);
            }
        }

        /// <summary>
        /// Ignored while another flow holds BlockOtherExecutions or a votable item's completion
        /// dialog is visible; otherwise it records activity time before opening.
        /// </summary>
        protected override async Task OnClickTaskCommand(BaseTaskListItemViewModel task)
        {
            if (BlockOtherExecutions)
                return;

            if (IsVotableDialogOpened)
                return;

            ProgramStatusManager.UpdateProgramLastActivityTime();

            await OpenTask(task);
        }

        /// <summary>
        /// Blocks taps, back presses and voting until base.OpenTask completes.
        /// </summary>
        public override async Task OpenTask(BaseTaskListItemViewModel task)
        {
            BlockOtherExecutions = true;
            await base.OpenTask(task);
            BlockOtherExecutions = false;
        }

        protected override Func<TViewModel, bool> CanExecuteClickOnTaskCommand<TViewModel>()
        {
            // Taps are allowed only when nothing is blocking and
            // AndroidScreenAppearingAnimationCompleted is true.
            return model => !BlockOtherExecutions && AndroidScreenAppearingAnimationCompleted;
        }

        private bool IsVotableDialogOpened
        {
            get
            {
                // True when any votable item in Tasks currently shows its completion dialog.
                return Tasks.OfType<TaskListItemVotableViewModel>().FirstOrDefault(t => t.IsCompleteDialogVisible) != null;
            }
        }

        public override async Task Refresh()
        {
            // HideVotingDialog resets the pending item's state to None before the base refresh
            // reloads data.
            HideVotingDialog();
            await base.Refresh();
        }


        private async Task HandleOnCompleteContentMessage(OnCompleteContentMessage message)
        {
            // Finds the task by the message's SessionContentId; if it is not in this week's list,
            // nothing happens.
            var task = Tasks.OfType<BaseTaskListItemViewModel>().FirstOrDefault(t => t.Model.SessionContentId == message.SessionContentId);
            if (task != null)
            {
                UpdateItemsCompletionStatus(new List<BaseListItemElementViewModel>() {task});
                await OnCompleteContent(task);
            }
        }

        /// <summary>
        /// Runs completion handling for SelectedTask, the item last selected for opening or voting.
        /// </summary>
        public Task OnCompleteContent() => OnCompleteContent(SelectedTask);

        /// <summary>
        /// Recounts progress, shows the task's post-action cheer if it has one, and ends the week
        /// or program once every counted task is done. Example: with 4 of 5 done, completing the
        /// fifth makes CompletedTasks equal TotalTasks (5) and enters the completion branch.
        /// </summary>
        public async Task OnCompleteContent(BaseTaskListItemViewModel task)
        {
            UpdateWeekStatusInfo();

            if (!string.IsNullOrEmpty(task.Model.PostActionCheer))
            {
                await NavigationService.Navigate<TaskCheerMessageViewModel, InfoInterrupterParams, BooleanInterrupterResult>(new InfoInterrupterParams
                {
                    Body = task.Model.PostActionCheer
                });
                await Task.Delay(TimeBeforeShowPopup).ConfigureAwait(false);
            }

            if (CompletedTasks == TotalTasks)
            {
                // Unsubscribes before navigating, so no further messages are stored for this
                // screen.
                Unsubscribe();

                // The program-wide state decides whether the last week also finishes the program
                // or only shows the week congratulation.
                if (StatusDetails.CompletionProgress.State == ProgressStatus.ProgressState.Completed)
                {
                    await CompleteProgramAsync();
                }
                else
                {
                    var sessionGroup = GetCurrentSessionGroupModel();

                    var pageIsClosed = await NavigationService.Navigate<WeekCongratulationViewModel, InfoInterrupterParams, BooleanInterrupterResult>(new InfoInterrupterParams
                    {
                        Title = $"{sessionGroup?.Theme} Complete!",
                        Body = sessionGroup?.CompletionMessage
                    });

                    // The screen closes only when the congratulation page reports success.
                    if (pageIsClosed.Success)
                    {
                        await NavigationService.Close(this);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the program complete through the status manager, shows the program congratulation
        /// with the current week's completion message, and opens the recap on success, holding
        /// BlockOtherExecutions throughout.
        /// </summary>
        public async Task CompleteProgramAsync()
        {
            BlockOtherExecutions = true;

            AnalyticsEx.TrackAction($"Program Completed: [{StatusDetails.Program.Name}]", AnalyticsTitle);
            await ProgramStatusManager.CompleteProgramAsync();

            var pageIsClosed = await NavigationService.Navigate<ProgramCongratulationViewModel, ProgramCongratulationViewModel.ProgramCongratulationParams, BooleanInterrupterResult>(
                new ProgramCongratulationViewModel.ProgramCongratulationParams
                {
                    Note = $"Remember, {StatusDetails.Program.Name} content is\navailable to you via the Vantora Wellness app\nwhen you need a refresher.",
                    Body = GetCurrentSessionGroupModel()?.CompletionMessage
                });

            if (pageIsClosed.Success)
            {
                await GoToRecapPageAsync();
            }

            BlockOtherExecutions = false;
        }
        
        private async Task GoToRecapPageAsync()
        {
            // Replaces the screen registered as BaseProgramOverviewViewModel with the tabbed recap
            // when the program has a progress overview, otherwise with the recap without tabs.
            var parameter = new ProgramsNavigationParameter(Parameter.ProgramId, Parameter.UserProgramStatusId);

            if (StatusDetails.Program.HasProgressOverview)
            {
                await NavigationService.Replace<BaseProgramOverviewViewModel, ProgramRecapViewModel, ProgramsNavigationParameter>(parameter);
            }
            else
            {
                await NavigationService.Replace<BaseProgramOverviewViewModel, ProgramRecapNoTabsViewModel, ProgramsNavigationParameter>(parameter);
            }
        }

        private SessionGroupModel GetCurrentSessionGroupModel()
        {
            return StatusDetails.Program.SessionGroups.FirstOrDefault(x => x.SessionGroupId == Parameter.SessionGroupId);
        }

        public void UpdateWeekStatusInfo()
        {
            // Items with NoContent are left out of both counts and non-task elements are ignored.
            // Example: five task items, one NoContent and three completed others, give
            // CompletedTasks 3 and TotalTasks 4.
            CompletedTasks = Tasks.Where(x => x is BaseTaskListItemViewModel).Cast<BaseTaskListItemViewModel>().Where(x => x.IsDailyTaskCompleted && x.ContentType != ContentType.NoContent).Count();
            RaisePropertyChanged(() => CompletedTasks);

            TotalTasks = Tasks.Where(x => x is BaseTaskListItemViewModel).Cast<BaseTaskListItemViewModel>().Where(x => x.ContentType != ContentType.NoContent).Count();
            RaisePropertyChanged(() => TotalTasks);

            RaisePropertyChanged(() => WeeklyProgress);
        }

        public void EnableAllItems()
        {
            // Restores each element's cached enabled state; elements whose Position is not in the
            // cache become enabled.
            Tasks.ForEach(t =>
            {
                if (_itemsCache.TryGetValue(t.Position, out var enabled))
                    t.IsEnabled = enabled;
                else
                    t.IsEnabled = true;
            });

            IsVoiting = false;
            // Clearing the flag makes the next DisableAllItemsExcept take a fresh snapshot.
            _isItemsCacheUpdated = false;
        }

        private void DisableAllItemsExcept(BaseListItemElementViewModel item)
        {
            // The snapshot is taken once per dialog, so a second disable does not record
            // already-disabled states as the originals.
            if (!_isItemsCacheUpdated)
                UpdateItemsCache();
            // Items are compared by Position, so any element sharing the item's Position stays
            // enabled as well.
            Tasks.Where(t => t.Position != item.Position).ToList().ForEach(t => t.IsEnabled = false);
        }

        private void UpdateItemsCache()
        {
            _itemsCache.Clear();
            // Dictionary.Add throws if two elements share a Position.
            Tasks.ForEach(element => _itemsCache.Add(element.Position, element.IsEnabled));
            _isItemsCacheUpdated = true;
        }

        public async Task DoVoting()
        {
            try
            {
                // The finally block clears BlockOtherExecutions on every exit, including this
                // early return.
                if (IsVoiting)
                    return;
                BlockOtherExecutions = true;

                await ShowCurentVotingDialogForItemAnimatedAsync();
            }
            finally
            {
                BlockOtherExecutions = false;
            }
        }

        /// <summary>
        /// Returns the votable item only when the active session-group item is in the ShouldVote
        /// state, its content id matches an item in Tasks, and that item is not yet completed;
        /// otherwise null.
        /// </summary>
        private TaskListItemVotableViewModel FindShouldVoteItemInList()
        {
            TaskListItemVotableViewModel shouldVoteItem = null;
            var activeGroupItem = ProgramStatusManager.GetActiveSessionGroupItem(Parameter.SessionGroupId);
            if (activeGroupItem?.State == ActiveSessionGroupItemState.ShouldVote)
            {
                var activeVotableItem = Tasks.OfType<TaskListItemVotableViewModel>().FirstOrDefault(x => x.Model.SessionContentId == activeGroupItem.SessionContentId);
                if (activeVotableItem != null && !activeVotableItem.IsDailyTaskCompleted)
                    shouldVoteItem = activeVotableItem;
            }

            return shouldVoteItem;
        }

        private void SetIsVoting(int position)
        {
            DialogPosition = position;
            IsVoiting = true;
            // Cancels the token held in RefreshCts through TokensController once voting starts.
            TokensController.CancelCToken(RefreshCts);
        }

        public void ShowVotingDialogForItem(TaskListItemVotableViewModel item)
        {
            //Checking that item is presented in tasks list
            var taskPos = Tasks.IndexOf(item);
            // An item not in the list gives -1, and no dialog is shown.
            if (taskPos < 0)
                return;

            SelectedTask = item;

            DisableAllItemsExcept(item);
            SetIsVoting(taskPos);
            item.IsCompleteDialogVisible = true;
        }

        public async Task ShowCurentVotingDialogForItemAnimatedAsync()
        {
            // Same steps as ShowVotingDialogForItem, except that the item comes from the status
            // manager's pending vote and the dialog flag is set last, after the Android delay.
            var item = FindShouldVoteItemInList();
            if (item == null)
                return;
            SelectedTask = item;

            DisableAllItemsExcept(item);
            SetIsVoting(Tasks.IndexOf(item));

            //Android only!
            //Sometimes pop-up appears with text jump and overlapping by parent elements. It appears more often after orientation changed
            //Adding 500 ms delay helps to avoid by giving platform chance to finish transition animation better
            if (AppRes.Platform == PlatformType.Android)
                await Task.Delay(TimeBeforeShowPopup);
            item.IsCompleteDialogVisible = true;
        }

        private void HideVotingDialog()
        {
            // Only a pending, uncompleted vote item is hidden; its state is reset to None in the
            // status manager so it is no longer found as pending, and then the items are
            // re-enabled.
            var itemOpenedDialog = FindShouldVoteItemInList();
            if (itemOpenedDialog != null)
            {
                itemOpenedDialog.IsCompleteDialogVisible = false;

                ProgramStatusManager.UpdateActiveSessionContentId(Parameter.SessionGroupId, itemOpenedDialog.Model.SessionContentId, Services.Entities.Db.ActiveSessionGroupItemState.None);
                EnableAllItems();
            }
        }

        /// <summary>
        /// Returns false when blocked or when it only cancels a loading task; otherwise it
        /// unsubscribes and returns true, and it closes the screen itself only on iOS.
        /// </summary>
        public override async Task<bool> OnBackPressed()
        {
            if (BlockOtherExecutions)
                return false;

            if (IsRefreshing)
                IsRefreshing = false;

            // Set before the loader check, so a back press during the cancel path also blocks
            // other actions until it returns.
            BlockOtherExecutions = true;

            // While the blocking loader shows, back cancels the open-task token and hides the
            // loader instead of leaving the screen.
            if (ShowBlockingLoader)
            {
                ShowBlockingLoader = false;
                TokensController.CancelCToken(OpenTaskCts);

                BlockOtherExecutions = false;

                return false;
            }

            Unsubscribe();

            if (AppRes.Platform == PlatformType.iOS)
            {
                await NavigationService.Close(this);
            }

            return true;
        }

        #region Subscriber methods

        private void GoalCreated(GoalCreatedMessage goalCreatedMessage)
        {
            _goalMessage = goalCreatedMessage;
        }

        private void MeasuresDefined(MeasureMessage measureMessage)
        {
           _measureMessage = measureMessage;
        }

        private void SurveyDefined(SurveyMessage surveyMessage)
        {
           _surveyMessage = surveyMessage;
        }

        private void OnCompleteContentMessageRecieved(OnCompleteContentMessage message)
        {
            _onCompleteContentMessage = message;
        }

        /// <summary>
        /// Any dialog button re-enables the list from the cache and ends voting.
        /// </summary>
        private void SlidingDialogPressedAnyButton(SlidingDialogPressedAnyButtonMessage confirmationMessage)
        {
            EnableAllItems();
        }

        /// <summary>
        /// Confirmation runs completion handling for SelectedTask right away, without waiting for
        /// ScreenAppeared.
        /// </summary>
        private async void SlidingDialogConfirmed(SlidingDialogConfirmedMessage confirmationMessage)
        {
            await OnCompleteContent();
        }
        #endregion
    }
}
