/*
 * Drives a screen that logs the sets of one exercise inside a user's strength workout and steps
 * through the workout's exercises in order. Initialize reads the workout key and exercise id, and
 * FillData loads the user workout, the catalog workout and the exercise, then builds one
 * SetViewModel per stored set. The same instance is refilled in place when moving to the next
 * exercise or picking one from the list. Set edits flow back through UpdateSet and DeleteSet into
 * the data manager, and each change recomputes whether the exercise counts as completed,
 * persisting and publishing ExerciseDidCompleteChangedMessage only when that flag flips. Ending
 * the workout asks for confirmation, then either saves, rates and uploads it or cancels it.
 */
namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using MvvmCross.Plugins.Messenger;
    using Modules.Workouts.Services.Entities.Db;
    using Resources;
    using CYRINO.Health.Core.Extensions;
    using System.Linq;
    using Commands;
    using CYRINO.Health.Core.Enums;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using MvvmCross.Core.ViewModels;
    using CYRINO.Health.Core.ViewModels;
    using CYRINO.Health.Core.Services.Interfaces;
    using Attributes;
    using Modules.Workouts.ViewModels.Workouts.Recap;
    using CYRINO.Health.Core.ViewModels.Interrupters;
    using Modules.Workouts.ViewModels.Exercises.Details;
    using Modules.Workouts.ViewModels.Workouts.Strength;
    using Modules.Workouts.ViewModels.Workouts.Recap.Strength;
    using Modules.Workouts.ViewModels.Workouts.Messages;
    using Modules.Workouts.ViewModels;

    [BottomNavigation(TabBarType.Training)]
    public class ExerciseTrackingViewModel : AlbevanViewModel<ExerciseTrackingViewModel.Parameters>, IAndroidAllowMoreThanOneInNavStack
    {
        /// <summary>
        /// Used only to publish the completion-changed and workout-complete messages.
        /// </summary>
        private readonly IMvxMessenger _messenger;
        private readonly IWorkoutDataManager _workoutDataManager;
        /// <summary>
        /// Key of the user workout being tracked; FillData does nothing while it is null.
        /// </summary>
        private string _userWorkoutKey;
        /// <summary>
        /// Id of the exercise shown now. It changes in place when moving to another exercise, and
        /// it is matched both against user exercises' ExerciseId and against the catalog workout's
        /// exercise Id.
        /// </summary>
        private int _exerciseId;
        /// <summary>
        /// Id of the user exercise record, as opposed to the exercise id; it is the value given to
        /// UpdateExerciseCompleteStatus.
        /// </summary>
        private int _userExerciseId;
        /// <summary>
        /// Id of the exercise after the current one in the catalog workout order, or 0 when the
        /// current one is last; IsLastExercise and NextExercise both rely on 0 meaning none.
        /// </summary>
        private int _nextExerciseID;
        /// <summary>
        /// Rest given to a set added while the list is empty; FillData sets it to 30 when the
        /// workout exercise stores no rest.
        /// </summary>
        private int _restTime;
        /// <summary>
        /// Last completion flag stored for the user exercise; it is compared against the recomputed
        /// flag so the store and subscribers are only touched when it changes.
        /// </summary>
        private bool _didComplete;
        /// <summary>
        /// Cached user workout; UpdateSet replaces it with a fresh copy after each save so new set
        /// ids can be read back.
        /// </summary>
        private DBUserWorkout _userWorkout;

        /// <summary>
        /// Navigation input; both values are needed for FillData to load anything, since a null key
        /// or an exercise id of 0 makes it return early.
        /// </summary>
        public class Parameters : AlbevanViewModelParameter
        {
            public string UserWorkoutKey { get; set; }
            public int ExerciseId { get; set; }
        }

        /// <summary>
        /// Zero-based position of the current exercise in the catalog workout's exercise list.
        /// </summary>
        public int ExerciseIndex { get; private set; }
        public int TotalExercisesCount { get; private set; }

        /// <summary>
        /// The styles below are fixed text, background and font settings bound by the view; they
        /// hold no state.
        /// </summary>
        public XStyle ExerciseNameStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.RobotoSlab_Light,
            Size = 21,
        };

        public XStyle ExerciseColumnsStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.RobotoSlab_Light,
            Size = 12,
        };

        public XStyle DeleteHintStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 12,
        };

        public XStyle NextExerciseNameStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 12,
        };

        public XStyle TitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.RobotoSlab_Light,
            Size = 21,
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
            Size = 34,
        };

        /// <summary>
        /// The size of this style differs by platform through AppRes.PlatformValue.
        /// </summary>
        public XStyle TrainingNextNameStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = AppRes.PlatformValue(22, 12),
        };

        public XStyle TrainingNextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17,
        };

        public XStyle Caption2LightStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray7,
            Text_Pressed = AppRes.ColorGuide.Gray7,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 12,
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

        public ExerciseTrackingViewModel(
            IMvxMessenger messenger,
            IWorkoutDataManager workoutDataManager)
        {
            this._messenger = messenger;
            this._workoutDataManager = workoutDataManager;
        }

        /// <summary>
        /// True when no next exercise was found; it drives NextButtonTitle and makes EndExercise
        /// end the workout instead of advancing.
        /// </summary>
        public bool IsLastExercise => this._nextExerciseID == 0;

        private string _title;

        /// <summary>
        /// Setting the title also updates the displayed title and the analytics title, which
        /// ConfirmEnd later sends with its End Workout action.
        /// </summary>
        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                this._title = value;
                this.DisplayTitle = this._title;
                this.AnalyticsTitle = $"Exercise Tracking: {this._title}";
                this.RaisePropertyChanged(() => Title);
            }
        }

        private string _exerciseCount;

        public string ExerciseCount
        {
            get
            {
                return this._exerciseCount;
            }
            set
            {
                this.SetProperty(ref this._exerciseCount, value);
            }
        }

        private string _name;

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this.SetProperty(ref this._name, value);
            }
        }

        private string _nextExerciseName;

        public string NextExerciseName
        {
            get
            {
                return this._nextExerciseName;
            }
            set
            {
                this.SetProperty(ref this._nextExerciseName, value);
            }
        }

        private ObservableCollection<SetViewModel> _sets;

        public ObservableCollection<SetViewModel> Sets
        {
            get { return this._sets; }
            set { this.SetProperty(ref this._sets, value); }
        }

        /// <summary>
        /// True while the end-workout alert is open; ExercisesList and ShowExerciseDetails return
        /// without navigating during that time.
        /// </summary>
        public bool IsPartiallyVisible { get; set; }

        /// <summary>
        /// Parameters are copied into fields before FillData so NextExercise and ExercisesList can
        /// later refill from those fields.
        /// </summary>
        public override Task Initialize()
        {
            this._userWorkoutKey = this.Parameter.UserWorkoutKey;
            this._exerciseId = this.Parameter.ExerciseId;
            FillData(this._exerciseId);
            return base.Initialize();
        }

        /// <summary>
        /// Rebuilds every bound property for one exercise id. It is called from Initialize,
        /// NextExercise and ExercisesList, so it must fully replace the previous exercise's state.
        /// </summary>
        private void FillData(int exerciseId)
        {
            // When the key is missing or the id is 0, nothing is loaded and the screen keeps its
            // current values.
            if (this._userWorkoutKey == null || exerciseId == 0) return;

            this._userWorkout = this._workoutDataManager.GetUserWorkout(this._userWorkoutKey);
            var workout = this._workoutDataManager.GetWorkout(this._userWorkout.WorkoutId, false);

            var userExercise = this._userWorkout
                .Exercises
                .FirstOrDefault(e => e.ExerciseId == exerciseId);

            // An exercise id that is not present in this user workout leaves the screen unchanged.
            if (userExercise == null) return;

            var workoutExercise = this._workoutDataManager.GetWorkoutExercise(exerciseId);
            var exercise = this._workoutDataManager.GetExercise(exerciseId);

            this._userExerciseId = userExercise.Id;
            this._didComplete = userExercise.DidComplete;
            this._restTime = workoutExercise.RestDuration;
            // A stored rest of 0 falls back to 30, which becomes the rest of a first set added to
            // an empty list.
            if (this._restTime == 0)
                this._restTime = 30;

            // Example: with five exercises and the current one at index 2, the title is formatted
            // from 3 and 5, and since 5 > 3 the next id is taken from index 3. At index 4 the
            // check 5 > 5 fails, the next id becomes 0 and the button reads Finished!.
            this.ExerciseIndex = workout.Exercises.FindIndex(e => e.Id == exerciseId);
            this.TotalExercisesCount = workout.Exercises.Count;
            if (TotalExercisesCount > ExerciseIndex + 1)
            {
                this._nextExerciseID = workout.Exercises[ExerciseIndex + 1].Id;
                var nextExercise = this._workoutDataManager.GetExercise(_nextExerciseID);
                // If GetExercise returns null for the next id, the name is shown empty while the
                // next id is still kept.
                this.NextExerciseName = (nextExercise != null) ? nextExercise.Name : string.Empty;
            }
            else
                this._nextExerciseID = 0;

            // Title and ExerciseCount receive the same formatted text.
            this.Title = this.ExerciseCount =
               string.Format(AppRes.Strings.ExerciseIndexFormat, ExerciseIndex + 1, TotalExercisesCount);
            this.Name = exercise.Name;

            // Each set gets only a weak reference to this view model, so the sets do not keep it
            // alive.
            var weakThis = new WeakReference(this);
            var sets = new ObservableCollection<SetViewModel>();
            if (userExercise.Sets != null)
                for (var i = 0; i < userExercise.Sets.Count; i++)
                {
                    // Sets are numbered from 1 in stored order. Their stored ids are kept so later
                    // edits can find the matching database row.
                    var set = userExercise.Sets[i];
                    sets.Add(
                        new SetViewModel(weakThis, set.Rest, i + 1, set.Reps, set.Weight, set.Id, set.IsCompleted));
                }

            // Only the first unfinished set is activated; when every set is completed, none is
            // active.
            sets.FirstOrDefault(x => !x.IsCompleted)?.Activate();

            // The whole collection is replaced rather than edited, so the view rebinds to the new
            // exercise's sets.
            this.Sets = sets;

            // Completion is recomputed because the loaded sets can disagree with the stored flag,
            // for example a completed set while the flag is unset.
            UpdateExerciseCompletedStatus();

            // These two are computed properties, so they are raised by hand after the next id
            // changes.
            RaisePropertyChanged(() => IsLastExercise);
            RaisePropertyChanged(() => NextButtonTitle);
        }

        /// <summary>
        /// Appends a new set and saves it right away. The new set copies rest, reps and weight from
        /// the last set, or uses the default rest with zero reps and weight when the list is empty.
        /// </summary>
        private async Task AddSet()
        {
            Action action = () =>
            {
                var weakThis = new WeakReference(this);
                SetViewModel setViewModel;

                // Example: with three sets the new one is numbered 4 and copies set 3. The Id of
                // -1 marks it as not yet saved, so UpdateSet's id lookup fails and creates a new
                // database row.
                if (Sets.Count > 0)
                {
                    var prev = Sets.Last();
                    setViewModel = new SetViewModel(
                        weakThis, prev.RestTotal, Sets.Count + 1, prev.Reps, prev.Weight, -1, false);
                }
                else
                    setViewModel = new SetViewModel(weakThis, this._restTime, 1, 0, 0, -1, false);

                // On Android the collection is copied and reassigned rather than added to, so the
                // change reaches the view as a replaced Sets property.
                if (AppRes.Platform == PlatformType.Android)
                {
                    var tmp = new ObservableCollection<SetViewModel>(this.Sets) { setViewModel };
                    Sets = tmp;
                }
                else
                {
                    this.Sets.Add(setViewModel);
                }

                UpdateExerciseCompletedStatus();

                // Saving runs after the set is in the list; UpdateSet then writes the new database
                // id back into the view model.
                UpdateSet(setViewModel);
            };

            // On Android the whole action runs on a thread-pool thread through Task.Run; elsewhere
            // it runs on the calling thread.
            if (AppRes.Platform == PlatformType.Android)
                await Task.Run(action);
            else
                action();
        }

        /// <summary>
        /// Removes a set from the screen and renumbers the remaining sets. It then removes the
        /// matching row from the cached user workout and deletes it through the data manager.
        /// </summary>
        public void DeleteSet(SetViewModel set)
        {
            if (AppRes.Platform == PlatformType.Android)
            {
                var tmp = new ObservableCollection<SetViewModel>(this.Sets);
                tmp.Remove(set);
                Sets = tmp;
            }
            else
                this.Sets.Remove(set);

            // Renumbering keeps the numbers contiguous: deleting set 2 of 4 turns sets 3 and 4
            // into 2 and 3.
            NumberSets();

            // The row is found by the set's database id within the current exercise of the cached
            // user workout.
            var exerciseIndex = this._userWorkout.Exercises.FindIndex(e => e.ExerciseId == this._exerciseId);
            var setIndex = this._userWorkout.Exercises[exerciseIndex].Sets.FindIndex(s => s.Id == set.Id);

            var userExerciseSet = this._userWorkout.Exercises[exerciseIndex].Sets[setIndex];
            this._userWorkout.Exercises[exerciseIndex].Sets.Remove(userExerciseSet);
            this._workoutDataManager.DeleteUserExerciseSet(userExerciseSet);

            // Deleting the only completed set turns completion off and persists that.
            UpdateExerciseCompletedStatus();
        }

        private void NumberSets()
        {
            for (var i = 0; i < this.Sets.Count; i++)
                this.Sets[i].Set = i + 1;
        }

        /// <summary>
        /// Stops the rest timers of every set except the given one, so only one rest countdown runs
        /// at a time.
        /// </summary>
        public void StopRestSets(SetViewModel current)
        {
            // Sets are compared by reference, so only the exact instance passed in is skipped.
            var notCurrent = this.Sets.Where(s => !ReferenceEquals(s, current));
            foreach (var setViewModel in notCurrent)
                setViewModel.StopRest();
        }

        /// <summary>
        /// Moves the active state to the set after the given one; for the last set nothing changes
        /// and it stays active.
        /// </summary>
        public void ActivateNextSet(SetViewModel current)
        {
            var index = this.Sets.IndexOf(current) + 1;
            if (index >= this.Sets.Count) return;

            current.Deactivate();
            this.Sets[index].Activate();
        }

        /// <summary>
        /// Saves one set's values. It finds the set's row by id in the cached user workout, adds a
        /// new row when the id is not found, copies the view model's values in, saves, and reloads
        /// the user workout.
        /// </summary>
        public void UpdateSet(SetViewModel current)
        {
            var exerciseIndex = this._userWorkout.Exercises.FindIndex(e => e.ExerciseId == this._exerciseId);
            var setIndex = this._userWorkout.Exercises[exerciseIndex].Sets.FindIndex(s => s.Id == current.Id);

            // A set with no saved row yet, such as one from AddSet with id -1, gets a new entity
            // tied to the current user exercise and appended at the end.
            if (setIndex < 0)
            {
                var set = new DBUserExerciseSet();
                set.ExerciseId = this._userWorkout.Exercises[exerciseIndex].Id;
                set.UserExercise = this._userWorkout.Exercises[exerciseIndex];
                this._userWorkout.Exercises[exerciseIndex].Sets.Add(set);
                setIndex = this._userWorkout.Exercises[exerciseIndex].Sets.Count - 1;
            }

            Map(current, this._userWorkout.Exercises[exerciseIndex].Sets[setIndex]);
            this._workoutDataManager.SaveUserExerciseSet(this._userWorkout.Exercises[exerciseIndex].Sets[setIndex]);
            // Reloading picks up the id the store assigned to a new row.
            this._userWorkout = this._workoutDataManager.GetUserWorkout(_userWorkout.Key);

            UpdateExerciseCompletedStatus();

            // Only an unsaved set takes its id from the reloaded workout, read at the same
            // exercise and set positions; a set with an existing id keeps it.
            if (current.Id < 1)
                current.Id = this._userWorkout.Exercises[exerciseIndex].Sets[setIndex].Id;
        }

        /// <summary>
        /// Copies the four editable values of a set onto its database entity; the entity's ids and
        /// links are left as they are.
        /// </summary>
        private void Map(SetViewModel viewModel, DBUserExerciseSet dbEntity)
        {
            dbEntity.Reps = viewModel.Reps;
            dbEntity.Weight = viewModel.Weight;
            dbEntity.IsCompleted = viewModel.IsCompleted;
            dbEntity.Rest = viewModel.RestTotal;
        }

        /// <summary>
        /// An exercise counts as completed when it has at least one completed set. Example: sets
        /// done and not done give true; if the stored flag was false it is written and announced,
        /// and if it was already true nothing happens.
        /// </summary>
        private void UpdateExerciseCompletedStatus()
        {
            var newCompletedStatus = !this.Sets.IsEmpty() && this.Sets.Any(s => s.IsCompleted);

            if (newCompletedStatus != this._didComplete)
                UpdateExerciseCompletedStatus(newCompletedStatus);
        }

        /// <summary>
        /// Records the flag locally first, then persists it for the user exercise and publishes it
        /// with the exercise id and workout key.
        /// </summary>
        private void UpdateExerciseCompletedStatus(bool didComplete)
        {
            this._didComplete = didComplete;

            this._workoutDataManager.UpdateExerciseCompleteStatus(this._userExerciseId, didComplete);
            this._messenger.Publish(new ExerciseDidCompleteChangedMessage(this, this._exerciseId, this._userWorkout.Key, didComplete));
        }

        /// <summary>
        /// This moves the same view model to the next exercise without navigating. On the last
        /// exercise the next id is 0, and the screen and _exerciseId stay as they were.
        /// </summary>
        private void NextExercise()
        {
            if (this._nextExerciseID == 0) return;
            this._exerciseId = this._nextExerciseID;
            FillData(this._exerciseId);
        }

        /// <summary>
        /// Opens the exercise list for this workout and refills the screen with the chosen
        /// exercise.
        /// </summary>
        private async Task ExercisesList()
        {
            if (this.IsPartiallyVisible) return;

            var result = await NavigationService
                .Navigate<StrengthWorkoutTrackingExercisesViewModel, StrengthWorkoutTrackingExercisesViewModel.Parameters,
                     StrengthWorkoutTrackingExercisesViewModel.Results>(
                    new StrengthWorkoutTrackingExercisesViewModel.Parameters { WorkoutID = this._userWorkout.WorkoutId });

            // When the list returns no result, the current exercise is refilled as is, which
            // reloads its data from the store.
            if (result != null)
                this._exerciseId = result.ExerciseId;
            FillData(this._exerciseId);
        }

        /// <summary>
        /// Ends the workout after confirmation. The positive answer saves and rates it, the
        /// negative answer cancels it, and any other answer leaves the workout running.
        /// </summary>
        protected virtual async Task Rate()
        {
            var action = await ConfirmEnd();
            switch (action)
            {
                case AlertAnswerType.Positive:
                    await EndWorkout();
                    break;
                case AlertAnswerType.Negative:
                    EndWorkoutWithoutSaving();
                    break;
            }
        }

        /// <summary>
        /// Back always runs the end-workout flow and reports true, whatever the user answers.
        /// </summary>
        public override async Task<bool> OnBackPressed()
        {
            await Rate();
            return true;
        }

        /// <summary>
        /// Marks the strength workout finished and asks for a rating. It then stores and uploads
        /// the workout with that rating and announces completion before leaving the screen.
        /// </summary>
        private async Task EndWorkout()
        {
            _workoutDataManager.FinishStrengthUserWorkout(WorkoutType.Strength);

            var rating = await NavigationService.Navigate<RateWorkoutViewModel, AlbevanViewModelParameter, RateStateInfoResult>(new AlbevanViewModelParameter());
            // A null rating result is stored as rating 0 with a null comment.
            _workoutDataManager.UpdateStrengthUserWorkout(_userWorkoutKey, (WorkoutRating)(rating?.Rating ?? 0), rating?.Comment);
            _workoutDataManager.FinishAndUploadCurrentStrengthWorkout(_userWorkoutKey, (WorkoutRating)(rating?.Rating ?? 0), rating?.Comment);
            _messenger.Publish(new WorkoutIsCompleteMessage(this, WorkoutType.Strength, _userWorkoutKey));

            // When the training categories screen is on the stack, this screen is replaced by the
            // recap; otherwise it just closes.
            if (NavigationService.GetNavigationStack().Any(x => x == typeof(TrainingCategoriesViewModel)))
            {
                // avoid having multiple instances of this view model
                var param = new BaseWorkoutRecapViewModel.WorkoutParametrs
                {
                    UserWorkoutKey = _userWorkoutKey,
                    ShowRepeatWorkout = false,
                    ShowFavoriteIcon = true,
                    ShowViewHistory = true
                };

                await NavigationService.Replace<ExerciseTrackingViewModel, StrengthWorkoutRecapViewModel, BaseWorkoutRecapViewModel.WorkoutParametrs>(param);
            }
            else
            {
                await NavigationService.Close(this);
            }
        }

        /// <summary>
        /// Drops the current workout through the data manager and closes this screen without
        /// awaiting the close.
        /// </summary>
        protected virtual void EndWorkoutWithoutSaving()
        {
            _workoutDataManager.CancelCurrentWorkout();
            NavigationService.Close(this);
        }

        /// <summary>
        /// Marks the screen partially visible while the alert is open so taps behind it do not
        /// navigate, and tracks the action after any answer.
        /// </summary>
        private async Task<AlertAnswerType> ConfirmEnd()
        {
            IsPartiallyVisible = true;
            var result = await AlertDialogService.ShowEndWorkoutAlert();
            IsPartiallyVisible = false;

            AnalyticsEx.TrackAction("End Workout", AnalyticsTitle);
            return result;
        }

        /// <summary>
        /// Every command getter builds a new command, and the can-execute value comes from
        /// CanExecuteCommand at that moment.
        /// </summary>
        public ICommand Show
        {
            get
            {
                return new AlbevanCommand(ShowExerciseDetails, CanExecuteCommand());
            }
        }

        public ICommand Add
        {
            get
            {
                return new AlbevanAsyncCommand(async () => { await AddSet(); }, CanExecuteCommand(), allowConcurrentExecutions: false);
            }
        }

        public ICommand NextExerciseCommand
        {
            get
            {
                return new AlbevanCommand(NextExercise, CanExecuteCommand());
            }
        }

        public ICommand ExerciseListCommand
        {
            get
            {
                return new AlbevanAsyncCommand(async () => { await ExercisesList(); }, CanExecuteCommand(), allowConcurrentExecutions: false);
            }
        }

        public ICommand RunInBackgroundModeCommand
        {
            get
            {
                return new AlbevanCommand(RunInBackgroundMode, CanExecuteCommand());
            }
        }

        public ICommand RunInForegroundModeCommand
        {
            get
            {
                return new AlbevanCommand(RunInForegroundMode, CanExecuteCommand());
            }
        }

        public ICommand RateCommand
        {
            get
            {
                return new AlbevanAsyncCommand(async () => { await Rate(); }, CanExecuteCommand(), allowConcurrentExecutions: false);
            }
        }

        public ICommand EndExerciseCommand
        {
            get
            {
                return new AlbevanAsyncCommand(async () => { await EndExercise(); }, CanExecuteCommand(), allowConcurrentExecutions: false);
            }
        }

        /// <summary>
        /// On the last exercise this ends the workout; otherwise it refills the screen with the
        /// next exercise.
        /// </summary>
        private async Task EndExercise()
        {
            if (IsLastExercise)
                await Rate();
            else
                NextExercise();
        }

        /// <summary>
        /// Opens the details of the current exercise unless the end-workout alert is showing.
        /// </summary>
        protected void ShowExerciseDetails()
        {
            if (IsPartiallyVisible)
                return;

            NavigationService.Navigate<ExerciseDetailViewModel, ExerciseDetailViewModel.Parameters>(new ExerciseDetailViewModel.Parameters { Id = this._exerciseId });
        }

        /// <summary>
        /// Pauses the rest countdown of the first set whose rest is visible; RunInForegroundMode
        /// resumes the first such set.
        /// </summary>
        private void RunInBackgroundMode()
        {
            Sets.FirstOrDefault(s => s.RestVisible)?.PauseRest();
        }

        private void RunInForegroundMode()
        {
            Sets.FirstOrDefault(s => s.RestVisible)?.ResumeRest();
        }

        public string DeleteHintText => "Swipe desired row to delete set.";
        public string AddButtonTitle => "Add Another Set";
        public string SetsText => "Sets";
        /// <summary>
        /// Follows IsLastExercise, so it must be raised whenever the next id changes, as FillData
        /// does.
        /// </summary>
        public string NextButtonTitle => !IsLastExercise ? "Next Exercise" : "Finished!";
        public string RepsText => "Reps";
        public string WeightText => "Weight (lbs)";
    }

    /// <summary>
    /// Published whenever the completion flag of an exercise in a user workout changes. ExerciseID
    /// holds the exercise id, not the user exercise record id.
    /// </summary>
    public class ExerciseDidCompleteChangedMessage : MvxMessage
    {
        public ExerciseDidCompleteChangedMessage(
            object sender,
            int exerciseID,
            string userWorkoutKey,
            bool didComplete)
            : base(sender)
        {
            this.ExerciseID = exerciseID;
            this.UserWorkoutKey = userWorkoutKey;
            this.DidComplete = didComplete;
        }

        public int ExerciseID { get; private set; }

        public string UserWorkoutKey { get; private set; }

        public bool DidComplete { get; private set; }
    }
}
