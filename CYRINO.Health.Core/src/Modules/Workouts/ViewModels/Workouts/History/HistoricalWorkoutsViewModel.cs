/*
 * Drives the workout history screen: it loads merged workout sessions from the data manager, turns
 * them into item view models sorted newest first, then fetches missing results from the server one
 * session at a time and patches the matching items. Messenger subscriptions made in the
 * constructor add newly completed workouts at the top, refresh mode bindings when the selection
 * changes, and remove items by index; OnFinished drops all three. Edit mode is one flag pushed
 * down to every item, and checked items are deleted after a confirmation dialog. Several computed
 * properties have no backing field, so each change to the list, the refresh flag or the mode must
 * raise their notifications by hand.
 */
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Workouts.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.History.Messages;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.History
{
    [BottomNavigation(TabBarType.Training)]
    public class HistoricalWorkoutsViewModel : AlbevanViewModel
    {
        #region -- Public properties --
        public XColor BackgroundColor { get; } = AppRes.ColorGuide.GrayTabs;

        public string NoHistoryMessage { get; } = AppRes.Strings.YouDontHaveHistory;

        public XStyle NoHistoryLabelStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Bold,
            Size = 14f
        };

        public string FindButtonTitle { get; } = AppRes.Strings.FindWorkout;

        public XStyle FindButtonStyle { get; } = AppRes.StyleGuide.SecondaryButtonStyle;

        public string TitleViewMode { get; } = AppRes.Strings.HistoricalWorkouts;

        /// <summary>
        /// Shown by ModeTitle in edit mode while no item is checked.
        /// </summary>
        public string TitleEditMode { get; } = "Select Workouts";

        public XStyle BorderButtonStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Gray10,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            BorderColor = AppRes.ColorGuide.Green,
            BorderColor_Pressed = AppRes.ColorGuide.GreenDark,
            BorderColor_Disabled = AppRes.ColorGuide.Gray11,
            BorderWidth = 2f,
            BorderRadius = 3,
            Size = 16f
        };
        #endregion

        private readonly IToastHelper _toastHelper;
        private readonly IMvxMessenger _messenger;
        private readonly IWorkoutDataManager _workoutDataManager;
        private readonly WorkoutService _workoutService;

        /// <summary>
        /// Holding the tokens keeps the subscriptions alive and lets OnFinished unsubscribe them.
        /// </summary>
        readonly MvxSubscriptionToken _onWorkoutIsCompleteMessageSubscriptionToken;
        readonly MvxSubscriptionToken _onSelectionChangedMessageSubscriptionToken;
        readonly MvxSubscriptionToken _onWorkoutRemovedFromHistoricalToken;

        private bool _isRefreshing;
        private ObservableCollection<HistoricalWorkoutItemViewModel> _historicalWorkouts;
        private bool _isInEditMode;

        private AlbevanCommand<HistoricalWorkoutItemViewModel> _itemClickedCommand;
        private ICommand _reloadCommand;
        /// <summary>
        /// Shared by FindWorkoutWithType and FindWorkoutWithoutType, so whichever is read first
        /// creates the one command both return.
        /// </summary>
        private ICommand _findWorkout;
        private ICommand _removeCheckedItemsCommand;
        private ICommand _itemLongClickedCommand;

        public HistoricalWorkoutsViewModel(IToastHelper toastHelper,
                                           IMvxMessenger messenger,
                                           IWorkoutDataManager workoutDataManager,
                                           WorkoutService workoutService)
        {
            _toastHelper = toastHelper;
            _messenger = messenger;
            _workoutDataManager = workoutDataManager;
            _workoutService = workoutService;

            _historicalWorkouts = new ObservableCollection<HistoricalWorkoutItemViewModel>();

            AnalyticsTitle = "Workouts: History";
            DisplayTitle = AppRes.Strings.HistoricalWorkouts;

            _onWorkoutIsCompleteMessageSubscriptionToken = _messenger.Subscribe<WorkoutIsCompleteMessage>(OnWorkoutComplete);
            // Only the counts, title and button availability depend on selection, so only they are
            // re-raised.
            _onSelectionChangedMessageSubscriptionToken = _messenger.Subscribe<SelectionChangedMessage>(msg =>
            {
                RaiseModePropertiesChanged();
            });

            _onWorkoutRemovedFromHistoricalToken = _messenger.Subscribe<WorkoutRemovedFromHistoricalMessage>(OnWorkoutRemovedFromHistorical);
        }



        /// <summary>
        /// Loading leaves edit mode and shows the refreshing state until the sessions have been
        /// processed.
        /// </summary>
        public override async Task Initialize()
        {
            await LoadHistoryItems();
        }

        public ObservableCollection<HistoricalWorkoutItemViewModel> HistoricalWorkouts
        {
            get => _historicalWorkouts;
            set => SetProperty(ref _historicalWorkouts, value);
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                SetProperty(ref _isRefreshing, value);
                // SetProperty only notifies IsRefreshing, but these three flags are computed from
                // it, so they must be raised here as well.
                RaisePropertyChanged(() => HasHistory);
                RaisePropertyChanged(() => IsEditAvailable);
                RaisePropertyChanged(() => HasLoadedHistory);
            }

        }

        /// <summary>
        /// Counts as true during a refresh even with an empty list: while loading, HasHistory is
        /// true and HasLoadedHistory is false; after loading an empty list, both are false.
        /// </summary>
        public bool HasHistory => HistoricalWorkouts?.Any() == true || IsRefreshing;

        public bool HasLoadedHistory => HasHistory && !IsRefreshing;

        public bool IsInEditMode
        {
            get => _isInEditMode;
            set
            {
                // Setting the flag also pushes it to every item and, when leaving edit mode,
                // clears all checks.
                SetProperty(ref _isInEditMode, value);
                UpdateItemsMode();
                RaiseModePropertiesChanged();
            }
        }

        public bool IsEditAvailable
        {
            get => !IsInEditMode && HasHistory;
        }

        public bool IsDeleteAvailable
        {
            // True only in edit mode with at least one checked item.
            get => IsInEditMode && HistoricalWorkouts?.Any(x => x.IsChecked) == true;
        }

        public int CheckedItemsNumber
        {
            get => HistoricalWorkouts.Count(x => x.IsChecked);
        }

        public string ModeTitle
        {
            get
            {
                // For example, edit mode with 3 items checked gives "3", edit mode with none
                // checked gives TitleEditMode, and view mode gives TitleViewMode.
                if (IsInEditMode)
                {
                    int itemsCount = CheckedItemsNumber;
                    return itemsCount > 0 ? itemsCount.ToString() : TitleEditMode;
                }

                return TitleViewMode;
            }
        }


        /// <summary>
        /// Both find commands only close this view model.
        /// </summary>
        public ICommand FindWorkoutWithType => _findWorkout ?? (_findWorkout = new AlbevanCommand(() =>
        {
            NavigationService.Close(this);
        }));

        public ICommand FindWorkoutWithoutType => _findWorkout ?? (_findWorkout = new AlbevanCommand(() =>
        {
            NavigationService.Close(this);
        }));

        /// <summary>
        /// Delegates to the item's own ClickCommand; a null item or a null command does nothing.
        /// </summary>
        public virtual ICommand ItemClickedCommand => _itemClickedCommand ?? (_itemClickedCommand = new AlbevanCommand<HistoricalWorkoutItemViewModel>(item =>
        {
            item?.ClickCommand?.Execute(null);
        }));
        
        /// <summary>
        /// Deletion goes through a confirmation dialog before anything is removed.
        /// </summary>
        public ICommand RemoveCheckedItemsCommand => _removeCheckedItemsCommand ?? (_removeCheckedItemsCommand = new AlbevanAsyncCommand(RemoveAferConfiramtion));

        public ICommand ReloadCommand => _reloadCommand ?? (_reloadCommand = new AlbevanAsyncCommand(LoadHistoryItems));

        /// <summary>
        /// The item is checked before edit mode is switched on, so the notifications raised by the
        /// IsInEditMode setter already count it. For example, a first long press gives a ModeTitle
        /// of "1".
        /// </summary>
        public ICommand ItemLongClickCommand => _itemLongClickedCommand ?? (_itemLongClickedCommand = new AlbevanCommand<HistoricalWorkoutItemViewModel>((item) =>
        {
            item.IsChecked = true;
            IsInEditMode = true;
        }));

        #region -- Private helpers --
        /// <summary>
        /// Leaving edit mode first clears any checks. Setting IsRefreshing keeps HasHistory true
        /// until the load finishes.
        /// </summary>
        private async Task LoadHistoryItems()
        {
            IsInEditMode = false;
            IsRefreshing = true;

            await LoadWorkouts();

            IsRefreshing = false;
        }
        private async Task LoadWorkouts()
        {
            // Cancellation is checked after each await, and a cancelled load returns without
            // touching the list.
            var token = TokensController.GetCToken(nameof(LoadWorkouts));

            var sessionsResponse = await _workoutDataManager.GetMergedWorkoutSessionsAsync(token);
            if (token.IsCancellationRequested)
            {
                return;
            }
            // The result is materialised before the status is inspected, because both the success
            // and the unreachable branches build items from it.
            var sessions = sessionsResponse.Result.ToList();

            switch (sessionsResponse.Status)
            {
                // Cached sessions are shown at once. Those without a WorkoutResult appear with
                // IsDataLoading set until LoadWorkoutResultsDataAsync fills them in.
                case NetworkStatus.Success:
                    UpdateWorkoutsModel(sessions);
                    var sessionsNotSync = sessions.Where(r => string.IsNullOrEmpty(r.WorkoutResult)).ToList();
                    await LoadWorkoutResultsDataAsync(sessionsNotSync, token);
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                    // UpdateWorkoutsModel replaced every item object, so the current edit mode is
                    // pushed to the new ones.
                    if (IsInEditMode)
                    {
                        UpdateItemsMode();
                    }
                    break;
                // When offline, the stored sessions are still listed, but no server results are
                // fetched.
                case NetworkStatus.NotReachable:
                    _toastHelper.ShowMessage(AppRes.Strings.InternetFailureMessage, ToastType.Default);
                    UpdateWorkoutsModel(sessions);
                    break;
                // For any other status the spinner is stopped first; unless cancelled, the shared
                // failure handling runs and the screen closes.
                default:
                    IsRefreshing = false;
                    if (!token.IsCancellationRequested)
                    {
                        await this.DefaultHandlingOnFailedResponse(sessionsResponse.Status);
                        await NavigationService.Close(this);
                    }
                    break;
            }

        }

        /// <summary>
        /// Builds a new collection instead of editing the old one. Sessions are ordered by
        /// DateEnded descending, and ties go by DateCreated descending. For example, two sessions
        /// ending at the same time list the later-created one first.
        /// </summary>
        private void UpdateWorkoutsModel(List<DBWorkoutResults> sessions)
        {
            var list = new List<HistoricalWorkoutItemViewModel>();
            foreach (var session in sessions.OrderByDescending(x => x.DateEnded).ThenByDescending(x => x.DateCreated).ToList())
            {
                if (session != null)
                {
                    // A missing instance key gets a fresh GUID written back onto the session
                    // object. That same object is later passed to LoadWorkoutResultsDataAsync, so
                    // its removal matching by key still finds this item.
                    session.WorkoutInstanceKey = session.WorkoutInstanceKey ?? Guid.NewGuid().ToString();
                    // The type stays Generic unless the stored result has channel activity, whose
                    // description then decides the session type.
                    var type = WorkoutSessionType.Generic;
                    var activityModel = session?.WorkoutResult?.ToWorkoutActivityModel();
                    if (activityModel?.ChannelsActivity != null)
                    {
                        var session_model = new WorkoutSessionTypeModel(activityModel.ChannelsActivity.Description);
                        type = session_model.SessionType;
                    }

                    var item = new HistoricalWorkoutItemViewModel(session.WorkoutType,
                                                                  session.WorkoutId,
                                                                  session.WorkoutInstanceKey,
                                                                  session.Name,
                                                                  session.Duration,
                                                                  session.DateEnded,
                                                                  session.ResultKey,
                                                                  type)
                    {
                        IsDataLoading = string.IsNullOrEmpty(session.WorkoutResult)
                    };
                    list.Add(item);
                }
            }

            // The setter notifies the new collection. Resetting IsRefreshing then re-raises
            // HasHistory, IsEditAvailable and HasLoadedHistory against it.
            HistoricalWorkouts = new ObservableCollection<HistoricalWorkoutItemViewModel>(list);
            IsRefreshing = false;
        }

        /// <summary>
        /// The list is first passed to SyncDBWorkoutSessions. Each session that still has no result
        /// is then handled in order. A session not synced to the server, or without a ResultKey, is
        /// deleted from storage and marked invalid. Any other session is fetched, and on success
        /// its matching item is patched. An exception on one session is shown as a toast and the
        /// loop moves on.
        /// </summary>
        private async Task LoadWorkoutResultsDataAsync(List<DBWorkoutResults> sessionsNotSync, CancellationToken token)
        {
            _workoutDataManager.SyncDBWorkoutSessions(sessionsNotSync);

            var notValidSessions = new List<DBWorkoutResults>();
            foreach (var session in sessionsNotSync)
            {
                if (token.IsCancellationRequested)
                {
                    break;
                }

                if (string.IsNullOrEmpty(session.WorkoutResult))
                {
                    try
                    {
                        if (!session.IsToServerSynced || string.IsNullOrEmpty(session.ResultKey))
                        {
                            _workoutDataManager.RemoveWorkout(session.WorkoutInstanceKey);
                            notValidSessions.Add(session);
                            continue;
                        }
                        var response = await _workoutService.LoadWorkoutResultDataAsync(session);
                        if (token.IsCancellationRequested)
                        {
                            break;
                        }

                        if (response.Success)
                        {
                            UpdateWorkoutItem(response.Result);
                        }
                    }
                    catch (Exception e)
                    {
                        _toastHelper.ShowMessage(e.Message, ToastType.Default);
                    }
                }
            }

            // Invalid sessions are removed only after the loop, since sessionsNotSync is being
            // enumerated above. This cleanup also runs after a cancellation break. If no item has
            // the key, Remove gets null and removes nothing.
            foreach(var session in notValidSessions)
            {
                sessionsNotSync.Remove(session);
                HistoricalWorkouts.Remove(HistoricalWorkouts.FirstOrDefault(x => x.Key == session.WorkoutInstanceKey));
            }
        }

        /// <summary>
        /// The item is matched by ResultKey rather than by instance key, and then takes the saved
        /// session's instance key. The parameterless type model is used when the result has no
        /// channel activity, and a missing item is ignored.
        /// </summary>
        private void UpdateWorkoutItem(DBWorkoutResults savedSession)
        {
            var workoutResultsModel = savedSession.WorkoutResult.ToWorkoutActivityModel();
            var type = new WorkoutSessionTypeModel();
            if (workoutResultsModel.ChannelsActivity != null)
            {
                type = new WorkoutSessionTypeModel(workoutResultsModel.ChannelsActivity.Description);
            }

            var item = HistoricalWorkouts.FirstOrDefault(x => x.ResultKey == savedSession.ResultKey);
            if (item is null)
            {
                return;
            }

            item.Key = savedSession.WorkoutInstanceKey;
            item.ActivityType = type.SessionType;
            item.IsDataLoading = false;
        }

        private void OnWorkoutRemovedFromHistorical(WorkoutRemovedFromHistoricalMessage message)
        {
            RemoveWorkoutFromIndex(message.Index);
        }

        /// <summary>
        /// Entering edit mode keeps existing checks; leaving it unchecks every item.
        /// </summary>
        private void UpdateItemsMode()
        {
            HistoricalWorkouts.ForEach(x => x.IsInEditMode = IsInEditMode);
            if (!IsInEditMode)
            {
                HistoricalWorkouts.ForEach((x) => x.IsChecked = false);
            }
            RaiseModePropertiesChanged();
        }

        /// <summary>
        /// The new item goes to the top, which matches the newest-first order. Insert only raises
        /// CollectionChanged, so the list and its computed flags are re-raised by hand.
        /// </summary>
        private void OnWorkoutComplete(WorkoutIsCompleteMessage userWorkoutIsCompleteMessage)
        {
            var team = BuildHistoryItem(userWorkoutIsCompleteMessage.UserWorkoutKey);

            HistoricalWorkouts.Insert(0, team);
            RaisePropertyChanged(() => HistoricalWorkouts);
            RaisePropertyChanged(() => HasHistory);
            RaisePropertyChanged(() => IsEditAvailable);
        }

        /// <summary>
        /// Unlike the load path, the session type here comes from the cardio mapping's
        /// ExerciseType, not from the channel description.
        /// </summary>
        private HistoricalWorkoutItemViewModel BuildHistoryItem(string userWorkoutKey)
        {
            var session = _workoutDataManager.GetWorkoutResults(userWorkoutKey);
            var workoutType = new WorkoutSessionTypeModel(_workoutDataManager.MapCardioWorkoutResult(_workoutDataManager.GetWorkoutResults(userWorkoutKey)).ExerciseType);
            return new HistoricalWorkoutItemViewModel(session.WorkoutType,
                                                      session.WorkoutId,
                                                      session.WorkoutInstanceKey,
                                                      session.Name,
                                                      session.Duration,
                                                      session.DateEnded,
                                                      session.ResultKey,
                                                      workoutType.SessionType);
        }

        /// <summary>
        /// Every property that depends on edit mode or on the checked items, raised together.
        /// </summary>
        private void RaiseModePropertiesChanged()
        {
            RaisePropertyChanged(() => IsEditAvailable);
            RaisePropertyChanged(() => IsDeleteAvailable);
            RaisePropertyChanged(() => ModeTitle);
            RaisePropertyChanged(() => CheckedItemsNumber);
        }

        /// <summary>
        /// The count chooses singular or plural: 1 gives "1 workout will be deleted", and 3 gives
        /// "3 workouts will be deleted". If the dialog is declined, the checks and edit mode stay
        /// as they are.
        /// </summary>
        private async Task RemoveAferConfiramtion()
        {
            var amount = HistoricalWorkouts.Count(x => x.IsChecked);
            var result = await AlertDialogService.ShowConfirmationDialog(
                          $"Delete workout history",
                          amount is 1 ? $"{amount} workout will be deleted" : $"{amount} workouts will be deleted",
                          AppRes.Strings.Remove, AppRes.Strings.Cancel
                      );

            if (result)
            {
                RemoveCheckedItems();
            }
        }

        private void RemoveCheckedItems()
        {
            // IsRefreshing keeps HasHistory true while items are being removed, even if the list
            // becomes empty.
            IsRefreshing = true;

            // A snapshot is taken because RemoveWorkout modifies HistoricalWorkouts during the
            // loop. Items whose storage removal fails stay listed, and leaving edit mode below
            // unchecks them.
            foreach (var item in HistoricalWorkouts.Where(x => x.IsChecked).ToList())
            {
                RemoveWorkout(item);
            }
            IsRefreshing = false;
            IsInEditMode = false;
        }

        public void RemoveWorkoutFromIndex(int index)
        {
            // Out-of-range indexes and a null list are ignored; for example, with 3 items, index 3
            // does nothing.
            if (HistoricalWorkouts != null && index >= 0 && HistoricalWorkouts.Count > index)
            {
                var item = HistoricalWorkouts[index];
                RemoveWorkout(item);
                RaisePropertyChanged(() => HistoricalWorkouts);
                RaisePropertyChanged(() => HasHistory);
                RaisePropertyChanged(() => HasLoadedHistory);
            }
        }

        private void RemoveWorkout(HistoricalWorkoutItemViewModel workout)
        {
            // The item leaves the list only when the data manager reports that it removed the
            // stored workout.
            if (_workoutDataManager.RemoveWorkout(workout.Key))
            {
                HistoricalWorkouts.Remove(workout);
            }
        }
        #endregion

        /// <summary>
        /// Each subscription made in the constructor is released here, so the messenger stops
        /// calling into this view model.
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();
            if (_onWorkoutIsCompleteMessageSubscriptionToken != null)
            {
                _messenger.Unsubscribe<WorkoutIsCompleteMessage>(_onWorkoutIsCompleteMessageSubscriptionToken);
            }
            if (_onSelectionChangedMessageSubscriptionToken != null)
            {
                _messenger.Unsubscribe<SelectionChangedMessage>(_onSelectionChangedMessageSubscriptionToken);
            }
            if (_onWorkoutRemovedFromHistoricalToken != null)
            {
                _messenger.Unsubscribe<WorkoutRemovedFromHistoricalMessage>(_onWorkoutRemovedFromHistoricalToken);
            }
        }
    }
}
