/*
 * Drives a strength-workout detail screen with three tabbed pages: overview, equipment and
 * exercises. Initialize reads the workout id, builds the tabs and their pages, and loads the
 * workout from the data manager. If local data is not loaded or the workout is missing, it
 * downloads the data dictionary once and retries; if that still fails, it shows an error dialog
 * and closes. The rest of the load runs on a background task and pushes the data into the three
 * tab models. Messenger subscriptions keep IsStarted and AreAllExercisesCompleted current, and
 * OnFinished removes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using MvvmCross.Core.Navigation;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength
{
    [BottomNavigation(TabBarType.Training)]
    public class StrengthWorkoutDetailsViewModel : AlbevanViewModel<StrengthWorkoutDetailsViewModel.Parameters>, IStrengthWorkoutDetailsViewModel, IPager
    {
        /// <summary>
        /// Navigation parameter; WorkoutId is copied into _workoutId at the start of Initialize and
        /// identifies the workout for every later lookup and message filter.
        /// </summary>
        public class Parameters : AlbevanViewModelParameter
        {
            public int WorkoutId { get; set; }
        }
        
        private AlbevanCommand<int> _pageChangedCommand;
        public static bool IsInPageTransition { get; private set; }
        /// <summary>
        /// Built once and cached in the field. The index is assigned only when it differs, because
        /// every CurrentIndex assignment re-tracks the view and refreshes the page, even for the
        /// same index.
        /// </summary>
        public ICommand PageChangedCommand =>
            _pageChangedCommand = _pageChangedCommand ?? new AlbevanCommand<int>((index) =>
            {
                if (CurrentIndex != index)
                {
                    CurrentIndex = index;
                }
            });
        
        /// <summary>
        /// Pages and Tabs are parallel lists in the same order (overview, equipment, exercises),
        /// and CurrentIndex indexes both.
        /// </summary>
        public List<IDataSourceViewModel> Pages { get; set; }
        public List<CommonTab> Tabs { get; set; }
        private int _currentIndex;
        /// <summary>
        /// Every assignment goes through SetCurrentIndex, which indexes Tabs and Pages, so it must
        /// not be set before CreateTabsAndPages has built them.
        /// </summary>
        public int CurrentIndex
        {
            get { return _currentIndex; }
            set
            {
                SetCurrentIndex(value);
            }
        }

        private bool _isFavorited;
        public bool IsFavorited
        {
            get { return _isFavorited; }
            private set
            {
                _isFavorited = value;
                RaisePropertyChanged(() => IsFavorited);
            }
        }
        
        private bool _isStarted;
        public bool IsStarted
        {
            get { return _isStarted; }
            private set
            {
                _isStarted = value;
                RaisePropertyChanged(() => IsStarted);
            }
        }

        private bool _areAllExercisesCompleted;
        public bool AreAllExercisesCompleted
        {
            get { return _areAllExercisesCompleted; }
            private set
            {
                _areAllExercisesCompleted = value;
                RaisePropertyChanged(() => AreAllExercisesCompleted);
            }
        }

        /// <summary>
        /// The Show*Tab commands set CurrentIndex to 0, 1 and 2, matching the order of Pages and
        /// Tabs.
        /// </summary>
        public ICommand Favorite { get; private set; }
        public ICommand ShowOverviewTab { get; private set; }
        public ICommand ShowEquipmentTab { get; private set; }
        public ICommand ShowExercisesTab { get; private set; }
        public ICommand TabChanged { get; private set; }

        public virtual XStyle TabButtonStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Gray12,
            Background_Pressed = AppRes.ColorGuide.Gray10,
            Background_Disabled = AppRes.ColorGuide.White,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Font = FontType.System_Regular,
            Size = 14,
        };

        public virtual XStyle DefaultButtonStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.Gray10,
            Background_Disabled = AppRes.ColorGuide.White,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Font = FontType.System_Regular,
            Size = 14,
        };

        public virtual XStyle SelectedButtonLabelStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 14,
        };

        public virtual XStyle ButtonLabelStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 14,
        };

        public virtual XStyle AnchoredButtonStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Green,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Disabled = AppRes.ColorGuide.Gray11,
            Font = FontType.RobotoSlab_Light,
            Size = 34
        };

        /// <summary>
        /// The tab models are created here so that CreateTabsAndPages can place them into Pages.
        /// Both subscription tokens are kept for OnFinished to unsubscribe.
        /// </summary>
        public StrengthWorkoutDetailsViewModel(IMvxMessenger messenger, IWorkoutDataManager workoutDataManager)
        {
            DisplayTitle = "Workout Details";
            _messenger = messenger;
            _workoutDataManager = workoutDataManager;

            _onWorkoutIsStartedSubscriptionToken = _messenger.Subscribe<WorkoutIsStartedMessage>(OnWorkoutIsStarted);
            _onExerciseDidCompleteChangedMessageSubscriptionToken = _messenger.Subscribe<ExerciseDidCompleteChangedMessage>(OnExerciseCompletedChanged);
            _overviewTabViewModel = new StrengthWorkoutTabOverviewViewModel();
            _equipmentTabViewModel = new StrengthWorkoutTabEquipmentViewModel();
            _exercisesTabViewModel = new StrengthWorkoutTabExercisesViewModel(_messenger);

            Favorite = new AlbevanCommand(UpdateFavorite, this.CanExecuteCommand());
            ShowOverviewTab = new AlbevanCommand(() => {CurrentIndex = 0;});
            ShowEquipmentTab = new AlbevanCommand(() => { CurrentIndex = 1; });
            ShowExercisesTab = new AlbevanCommand(() => { CurrentIndex = 2; });
            // Unlike PageChangedCommand, this always assigns, so selecting the current tab again
            // re-tracks the view and calls UpdateSource again.
            TabChanged = new AlbevanCommand<int>((int index) => { CurrentIndex = index; });
        }

        /// <summary>
        /// True while Initialize loads the data, and UpdateFavorite ignores presses during that
        /// time.
        /// </summary>
        private bool _isInitialDataLoading;
        public bool IsInitialDataLoading
        {
            get { return _isInitialDataLoading; }
            private set { SetProperty(ref _isInitialDataLoading, value); }
        }

        /// <summary>
        /// After every await or data read, the cancellation token is checked so that a screen the
        /// user has left via OnBackPressed stops before touching its state or showing dialogs.
        /// Exceptions are handled and tracked here rather than rethrown.
        /// </summary>
        public override async Task Initialize()
        {
            _workoutId = Parameter.WorkoutId;
            try
            {
                #region Cancelation token
                // The token is obtained under the "LoadDetails" key. OnBackPressed cancels all
                // tokens, which sets IsCancellationRequested on this one.
                CancellationToken _token = TokensController.GetCToken("LoadDetails");
                #endregion
                
                // Tabs and pages are built before any loading, so the view has its lists even if
                // the load is cancelled or fails.
                CreateTabsAndPages();
                if (_token.IsCancellationRequested) { return; }
                
                IsInitialDataLoading = true;

                // Checked before LoadWorkout, so the decision to download reflects the state of
                // local data at the start.
                var isDataEmpty = _workoutDataManager.GetTrainingDataStateInfo() == TrainingDataStateInfo.NotLoaded;
                _workout = LoadWorkout();
                if (_token.IsCancellationRequested) { return; }

                // A download happens when local data is not loaded or the workout is not found.
                // The workout is reloaded only if the download reports success.
                if (isDataEmpty || _workout == null)
                {
                    var isDownloaded = await _workoutDataManager.DownloadDataDictionaryAsync();
                    if (_token.IsCancellationRequested) { return; }
                    if (isDownloaded) { _workout = LoadWorkout(); }
                    if (_token.IsCancellationRequested) { return; }
                    // Still no workout after the retry: the error is shown and the screen is
                    // closed. The return prevents the code below from dereferencing a null
                    // _workout.
                    if (_workout == null)
                    {
                        if (_token.IsCancellationRequested) { return; }
                        await AlertDialogService.ShowOkDialog(ErrorGettingDataDialog.Title, ErrorGettingDataDialog.Message, ErrorGettingDataDialog.PositiveText);
                        await NavigationService.Close(this);
                        return;
                    }
                }

                if (_token.IsCancellationRequested) { return; }
                // The order inside the task matters. SetExercises needs _workout.
                // TryLoadStartedUserWorkout must set _userWorkout before UpdateTabModels passes it
                // to the exercises tab. TrackTabView uses the index chosen in CreateTabsAndPages.
                await Task.Run(() =>
                {
                    SetExercises();
                    TryLoadStartedUserWorkout();
                    UpdateTabModels();
                    TrackTabView(_currentIndex);
                });
                
                if (_token.IsCancellationRequested) { return; }
                IsFavorited = _workout.IsFavorite;
                IsStarted = _userWorkout != null;
                // TrueForAll returns true on an empty list, so a workout with no exercise items
                // counts as all completed.
                AreAllExercisesCompleted = _exercisesTabViewModel.ExercisesItems.TrueForAll(e => e.Completed);
                IsInitialDataLoading = false;
                
            }
            catch (Exception ex)
            {
                ex.HandleException();
                AnalyticsEx.TrackException(ex, true, ex.TraceMessage());
            }
        }

        /// <summary>
        /// The overview tab is the only one created as selected, so FindIndex gives 0.
        /// _currentIndex is written directly rather than through CurrentIndex, because
        /// SetCurrentIndex would index Pages, which is still unassigned at that point.
        /// </summary>
        private void CreateTabsAndPages()
        {
            //Create Tabs
            Tabs = new List<CommonTab>
            {
                new CommonTab(AppRes.Strings.Overview.ToUpper(), ShowOverviewTab, true, TabButtonStyle),
                new CommonTab(AppRes.Strings.Equipment.ToUpper(), ShowEquipmentTab, false, TabButtonStyle),
                new CommonTab(AppRes.Strings.Exercises.ToUpper(), ShowExercisesTab, false, TabButtonStyle)
            };
            _currentIndex = Tabs.FindIndex(t=>t.Selected);

            
            //Create Pages
            Pages = new List<IDataSourceViewModel>
            {
                _overviewTabViewModel,
                _equipmentTabViewModel,
                _exercisesTabViewModel
            };
        }

        #region Data Internals
        
        //Base Data cache
        private DBWorkout _workout;
        private DBUserWorkout _userWorkout; // null if the workout hasn't been started, started otherwise
        private List<DBExercise> _exercises;
        /// <summary>
        /// Set from the navigation parameter in Initialize. It is used by every data manager call
        /// and by both message handlers to ignore other workouts.
        /// </summary>
        private int _workoutId;
        
        //Messaging
        private readonly IMvxMessenger _messenger;
        private readonly MvxSubscriptionToken _onWorkoutIsStartedSubscriptionToken;
        private readonly MvxSubscriptionToken _onExerciseDidCompleteChangedMessageSubscriptionToken;
        
        
        //DataManager
        private IWorkoutDataManager _workoutDataManager;
        
        //Models
        private readonly StrengthWorkoutTabOverviewViewModel _overviewTabViewModel;
        private readonly StrengthWorkoutTabEquipmentViewModel _equipmentTabViewModel;
        private readonly StrengthWorkoutTabExercisesViewModel _exercisesTabViewModel;
        
        /// <summary>
        /// A null result from the data manager is what Initialize treats as a reason to download
        /// data and retry.
        /// </summary>
        private DBWorkout LoadWorkout()
        {
            return _workoutDataManager.GetWorkout(_workoutId, true);
        }

        /// <summary>
        /// Flattens the workout's exercise entries to their DBExercise in workout order. The same
        /// list feeds both the equipment and exercises tabs.
        /// </summary>
        private void SetExercises()
        {
            _exercises = _workout.Exercises.Select(e => e.Exercise).ToList();
        }

        /// <summary>
        /// Queries the started user_workout record for the current workout id.
        /// The result is null if the user_workout has not been started yet.
        /// </summary>
        private void TryLoadStartedUserWorkout()
        {
            _userWorkout = _workoutDataManager.GetStartedUserWorkout(_workoutId);
        }

        /// <summary>
        /// An exception from one tab skips the tabs after it. It is handled here, so Initialize
        /// still goes on to set the state properties.
        /// </summary>
        private void UpdateTabModels()
        {
            try
            {
                _overviewTabViewModel.SetLoadedData(_workout);
                _equipmentTabViewModel.SetLoadedData(_exercises);
                // _userWorkout may be null here; the exercises tab then treats no exercise as
                // completed.
                _exercisesTabViewModel.SetLoadedData(_workoutId, _userWorkout, _exercises);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                AnalyticsEx.TrackException(ex, true, ex.TraceMessage());
            }
        }


        /// <summary>
        /// A new command is built on every read of this property. It needs _workout loaded and
        /// holding at least one exercise, since First() throws on an empty sequence. The workout is
        /// started in the data manager, the exercises tab receives the new key, and this screen is
        /// replaced by tracking at the first exercise.
        /// </summary>
        public ICommand StartWorkoutCommand => new AlbevanCommand(() =>
        {
            _userWorkout = _workoutDataManager.StartWorkout(_workoutId, WorkoutType.Strength);
            _exercisesTabViewModel.SetWorkoutIsStarted(_userWorkout.Key);
            
            AnalyticsEx.TrackAction($"Start: [{_workout.Name}]", AnalyticsTitle);

            NavigationService.Replace<StrengthWorkoutDetailsViewModel, ExerciseTrackingViewModel, ExerciseTrackingViewModel.Parameters>(new ExerciseTrackingViewModel.Parameters
            {
                UserWorkoutKey = _userWorkout.Key,
                ExerciseId = _workout.Exercises.First().Id
            });
            IsStarted = true;

        }, this.CanExecuteCommand());

        #endregion
        /// <summary>
        /// Cancelling all tokens makes any Initialize still in flight return at its next token
        /// check.
        /// </summary>
        public override Task<bool> OnBackPressed()
        {
            #region Cancelation token
            TokensController.CancelAllCTokens();
            #endregion
            return base.OnBackPressed();
        }

        /// <summary>
        /// Example: from tab 0 to value 2, tab 0 is deselected, tab 2 is selected, "Workout
        /// Exercise List" is tracked, and Pages[2].UpdateSource runs. A value outside 0–2 throws
        /// when indexing Tabs, after _currentIndex and the change notification have already been
        /// updated.
        /// </summary>
        private void SetCurrentIndex(int value)
        {
            int previousIndex = _currentIndex; 
            _currentIndex = value;
            RaisePropertyChanged(() => CurrentIndex);
            
            Tabs[previousIndex].Selected = false;
            Tabs[_currentIndex].Selected = true;

            TrackTabView(_currentIndex);
            Pages[value].UpdateSource();
        }

        /// <summary>
        /// Ignored while the initial load runs. Only favoriting, not unfavoriting, is tracked. The
        /// new state is persisted and then published so that other listeners can update.
        /// </summary>
        private void UpdateFavorite()
        {
            if (IsInitialDataLoading)
            {
                return;
            }
            
            if (!IsFavorited)
            {
                AnalyticsEx.TrackAction($"Favorite: [{_workout.Name}]", AnalyticsTitle);
            }
            
            IsFavorited = !IsFavorited;
            _workoutDataManager.FavoriteWorkout(_workoutId, IsFavorited);
            _messenger.Publish(new WorkoutFavoriteStatusUpdatedMessage(this, WorkoutType.Strength, _workoutId, IsFavorited));
        }

        /// <summary>
        /// _workout may still be null when this runs from a tab switch before loading finishes,
        /// hence the null-conditional. Indices other than 0–2 track nothing.
        /// </summary>
        private void TrackTabView(int index)
        {
            switch (index) {
                case 0:
                    Mobile.Util.Analytics.TrackView($"Workouts: Strength: [{_workout?.Name}]");
                    break;
                case 1:
                    Mobile.Util.Analytics.TrackView("Workout Equipment List");
                    break;
                case 2:
                    Mobile.Util.Analytics.TrackView("Workout Exercise List");
                    break;
            }
        }
        
        /// <summary>
        /// Only reacts to its own workout. IsStarted is set only when the data manager returns a
        /// started user workout, and this handler never sets it back to false.
        /// </summary>
        private void OnWorkoutIsStarted(WorkoutIsStartedMessage message)
        {
            if (_workoutId != message.WorkoutID)
            {
                return;
            }
            
            //we can not access the message's data because the message has been sent from tracker screen.
            TryLoadStartedUserWorkout();
            if (_userWorkout == null)
            {
                return;
            }

            IsStarted = true;
        }

        /// <summary>
        /// Ignores messages unless this workout is started, the user-workout key matches, and the
        /// exercise is in the tab's list. Unchecking any exercise clears the flag at once.
        /// </summary>
        private void OnExerciseCompletedChanged(ExerciseDidCompleteChangedMessage message)
        {
            if (!IsStarted || _userWorkout == null || _userWorkout.Key != message.UserWorkoutKey)
            {
                return;
            }

            if (_exercisesTabViewModel.ExercisesItems.FirstOrDefault(e => e.ExerciseID == message.ExerciseID) == null)
            {
                return;
            }

            if (!message.DidComplete)
            {
                AreAllExercisesCompleted = false;
                return;
            }
            
            // The changed exercise is excluded and the message's value is used in its place, so
            // the result does not depend on whether that item has handled the same message yet.
            // Example: with items A and B completed and C now completed, the rest (A, B) are all
            // completed, so the result is true. With C as the only item, the remaining list is
            // empty and TrueForAll gives true.
            AreAllExercisesCompleted = _exercisesTabViewModel.ExercisesItems.Where(e => e.ExerciseID != message.ExerciseID).ToListNotNull().TrueForAll(e => e.Completed);
        }

        //Dispose
        public override void OnFinished()
        {
            // Both subscriptions are removed and the exercises tab is finished, so that its item
            // models also drop their own subscriptions.
            base.OnFinished();

            if (_onWorkoutIsStartedSubscriptionToken != null)
            {
                _messenger.Unsubscribe<WorkoutIsStartedMessage>(_onWorkoutIsStartedSubscriptionToken);
            }
            
            if (_onExerciseDidCompleteChangedMessageSubscriptionToken != null)
            {
                _messenger.Unsubscribe<ExerciseDidCompleteChangedMessage>(_onExerciseDidCompleteChangedMessageSubscriptionToken);
            }

            _exercisesTabViewModel?.OnFinished();
        }
    }
}
