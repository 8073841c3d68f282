/*
 * Shows a name-sorted list of exercises and narrows it when a filter result arrives. Load first
 * checks that the training data is current; if not, it awaits a download task that all instances
 * share through a static field. It then reads every exercise into _allExercises and shows a copy
 * in Exercises. The constructor subscribes to FilterMessage, and each message replaces Exercises
 * with the matching subset, or with all items on a null ID string, and switches Summary to the
 * matching-results text. OnFinished releases the subscription, and GoBack clears the shared filter
 * cache before closing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises.Details;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Filters;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Filters;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.WeakSubscription;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises
{
    /// <summary>
    /// Row model for one exercise, holding its ID, name, thumbnail and a command that opens the
    /// exercise's details.
    /// </summary>
    public class ExerciseItemModel : AlbevanViewModel
    {
        public int ID{ get; }

        public string ThumbnailURL{ get; private set; }

        public string Name { get; private set; }

        public string Duration { get; private set; }

        public DateTime Completed { get; private set; }

        public ICommand OpenExerciseCommand { get; private set; }

        public XStyle PressedOverlayStyle { get;} = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent30
        };

        public XStyle SubheadStyle { get;} = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17
        };

        public ExerciseItemModel(int id, string name, string thumb)
        {
            ID = id;
            Name = name;
            // Load passes an empty string here when the exercise has no video.
            ThumbnailURL = thumb.ToThumbnailUrl();

            // The command opens ExerciseDetailViewModel with the ID this row was built with.
            OpenExerciseCommand = new AlbevanCommand(() =>
            {
                NavigationService.Navigate<ExerciseDetailViewModel, ExerciseDetailViewModel.Parameters>(new ExerciseDetailViewModel.Parameters
                {
                    Id = ID
                });
            });
        }
    }


    [BottomNavigation(TabBarType.Training)]
    public class ExercisesViewModel : AlbevanViewModel
    {
        readonly List<ExerciseItemModel> _allExercises;
        readonly IMvxMessenger _messenger;
        readonly IWorkoutDataManager _workoutDataManager;
        /// <summary>
        /// The token is kept for the lifetime of the view model so that OnFinished can unsubscribe
        /// with it.
        /// </summary>
        readonly MvxSubscriptionToken _token;
        /// <summary>
        /// Set by the first filter message and never reset, so Summary stays on the
        /// matching-results text from then on.
        /// </summary>
        bool _isFromFilter;
        ObservableCollection<ExerciseItemModel> _exercises;
        ICommand _filterCommand;
        ICommand _goBackCommand;
        /// <summary>
        /// Static so that a download started by one ExercisesViewModel is awaited by later
        /// instances instead of being started again.
        /// </summary>
        static Task<bool> _syncTrainingDataTask;

        public XStyle SummaryStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.RobotoSlab_Light,
            Size = 12

        };

        public ExercisesViewModel(IMvxMessenger messenger, IWorkoutDataManager workoutDataManager)
        {
            _messenger = messenger;
            _workoutDataManager = workoutDataManager;

            // The handler is registered in the constructor, so a filter result can replace
            // Exercises at any point after construction.
            _token = _messenger.Subscribe<FilterMessage>(message =>
            {
                ApplyFilter(message.Ids);
            });

            _exercises = new ObservableCollection<ExerciseItemModel>();
            _allExercises = new List<ExerciseItemModel>();

            AnalyticsTitle = "Workout Exercise List";
            DisplayTitle = AppRes.Strings.VideoTutorials;
        }

        public override async Task Initialize()
        {
            await Load();
        }

        public ICommand GoBackCommand => _goBackCommand ?? (_goBackCommand = new AlbevanAsyncCommand(async () => await GoBack()));

        public Task<bool> GoBack()
        {
            TrainingFilterViewModel.ClearCache();
            return NavigationService.Close(this);
        }

        public override Task<bool> OnBackPressed() => GoBack();

        /// <summary>
        /// The can-execute delegate always returns true, so the filter button is never disabled.
        /// </summary>
        public ICommand FilterCommand => _filterCommand ?? (_filterCommand
                                           = new AlbevanCommand(() => NavigationService.Navigate<ExerciseFilterViewModel, CustomFilterViewModel.WorkoutFilterParametr>(new CustomFilterViewModel.WorkoutFilterParametr()), () => true));

        public ObservableCollection<ExerciseItemModel> Exercises
        {
            get => _exercises;
            set
            {
                _exercises = value;
                RaisePropertyChanged(() => Exercises);
            }
        }

        /// <summary>
        /// False while Exercises is null or empty.
        /// </summary>
        public bool HasExercises => Exercises != null && Exercises.Any();

        public string Summary
        {
            get
            {
                // For example, with 5 items shown the text is built from AllExercisesFormat before
                // any filter message and from MatchingResultsFormat after one.
                if(!_isFromFilter){
                    return string.Format(AppRes.Strings.AllExercisesFormat, Exercises.Count);
                }
                return string.Format(AppRes.Strings.MatchingResultsFormat, Exercises.Count);
            }
        }

        void ApplyFilter(string message)
        {            
            if (message != null)
            {
                var ids = message.ToStringArray();
                // IDs are compared as strings, so "7" matches ID 7 but " 7" does not. Filtering
                // keeps the name order of _allExercises; a string with no IDs matches none.
                Exercises = new ObservableCollection<ExerciseItemModel>(_allExercises.Where(e => ids?.Contains(e.ID.ToString()) == true));
            }
            else
            {                
                // A null ID string restores the full list, but _isFromFilter is still set below.
                Exercises = new ObservableCollection<ExerciseItemModel>(_allExercises);
            }
            _isFromFilter = true;
            RaisePropertyChanged(() => Summary);
        }

        public async Task Load()
        {
            // The loader stays up through both the download and the read. If the download fails,
            // the loader is hidden and the exception is rethrown, so Initialize fails and no list
            // is built.
            ShowBlockingLoader = true;
            if (!TrainingDataIsUpToDate()){
                StartSyncTaskIfNeeded();
                try
                {
                    await _syncTrainingDataTask;
                }
                catch
                {
                    ShowBlockingLoader = false;
                    throw;
                }
            }

            // This read runs only once the data is up to date or the shared download has finished
            // without error.
            var exercises = _workoutDataManager.GetAllExercises();
            // Sorting happens once here, so filtered lists keep this name order.
            foreach (DBExercise exercise in exercises.OrderBy(x => x.Name))
            {
                // Exercises without a video get an empty thumbnail source.
                var url = exercise.Video == null ? string.Empty : exercise.Video.ThumbUrl;
                _allExercises.Add(new ExerciseItemModel(exercise.Id, exercise.Name, url));
            }

            Exercises = new ObservableCollection<ExerciseItemModel>(_allExercises);

            ShowBlockingLoader = false;
            RaisePropertyChanged(() => HasExercises);
            RaisePropertyChanged(() => Summary);
        }

        void StartSyncTaskIfNeeded()
        {
            // A task that is still running (or only waiting to run) is reused; only a missing,
            // finished, canceled or faulted one is replaced.
            if(_syncTrainingDataTask == null
               || _syncTrainingDataTask.Status == TaskStatus.RanToCompletion
               || _syncTrainingDataTask.Status == TaskStatus.Canceled
               || _syncTrainingDataTask.Status == TaskStatus.Faulted){
                _syncTrainingDataTask = null;
                _syncTrainingDataTask = _workoutDataManager.DownloadDataDictionaryAsync(CancellationToken.None);
            }
        }

        /// <summary>
        /// Any state other than UpToDate makes Load start or join the shared download.
        /// </summary>
        bool TrainingDataIsUpToDate() => _workoutDataManager.GetTrainingDataStateInfo() == TrainingDataStateInfo.UpToDate;

        public override void OnFinished()
        {
            base.OnFinished();

            // Unsubscribing ends the filter handling, so later filter messages no longer change
            // this list.
            if (_token != null)
            {
                _messenger.Unsubscribe<FilterMessage>(_token);
            }
        }
    }
}
