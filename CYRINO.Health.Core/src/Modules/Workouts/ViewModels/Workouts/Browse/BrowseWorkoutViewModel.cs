/*
 * Shows the strength or cardio workout list for the training tab and narrows it to a set of
 * workout ids. Initialize reads the navigation parameter and waits for the training data download
 * unless the data manager reports it up to date. It then loads every workout of the mapped request
 * type into _allWorkouts and fills Workouts, filtered when the parameter carries ids. Later filter
 * changes arrive as FilterMessage through the messenger subscription made in the constructor and
 * rebuild Workouts from _allWorkouts, so Initialize must have run first. SetTitles then recomputes
 * the header texts from the current list.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Filters;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Filters;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Modules.Workouts.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Interfaces;
using MvvmCross.Platform;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.ViewModels.Dialogs;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Filter;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse
{
    [BottomNavigation(TabBarType.Training)]
    public class BrowseWorkoutViewModel : AlbevanViewModel<BrowseWorkoutViewModel.BrowseWorkoutParametr>
    {
        public class BrowseWorkoutParametr : AlbevanViewModelParameter
        {
            public WorkoutType WorkoutType { get; set; }
            public WorkoutSubType WorkoutSubType { get; set; }
            public string FilteredIds { get; set; }
        }

        readonly IMvxMessenger _messenger;
        readonly IWorkoutDataManager _dataManager;
        WorkoutType _type;
        WorkoutSubType _workoutSubType;
        ICommand _filterCommand;
        readonly MvxSubscriptionToken _token;
        string _filterTitle;
        string _filterIds;
        bool _dataNotLoaded;
        /// <summary>
        /// Static, so every instance shares one download: a screen opened while another screen's
        /// download is still running awaits the same task instead of starting a second one.
        /// </summary>
        static Task<bool> _syncTrainingDataTask;
        /// <summary>
        /// Bound list, refilled in place with ReplaceWith so the same instance stays bound to the
        /// view.
        /// </summary>
        MvxObservableCollection<WorkoutItemBaseViewModel> _workouts = new MvxObservableCollection<WorkoutItemBaseViewModel>();
        /// <summary>
        /// Unfiltered result of the last load; every filter change is applied against this list,
        /// not against the current Workouts.
        /// </summary>
        List<WorkoutItemBaseViewModel> _allWorkouts;

        public BrowseWorkoutViewModel(IMvxMessenger messenger, IWorkoutDataManager dataManager)
        {
            _messenger = messenger;
            _dataManager = dataManager;
            // The token is kept so OnBackPressed can unsubscribe; until then each published
            // FilterMessage refilters this list.
            _token = _messenger.Subscribe((FilterMessage message) => { ApplyFilter(message.Ids); });
        }

        public override async Task Initialize()
        {
            _type = Parameter.WorkoutType;
            _filterIds = Parameter.FilteredIds;
            _workoutSubType = Parameter.WorkoutSubType;
            ShowBlockingLoader = true;
            // Awaited before GetWorkouts so the list is read only after any pending download has
            // finished.
            await SyncTrainingData();
            // A null result becomes an empty list, so the filtering below and in ApplyFilter
            // always has something to enumerate.
            _allWorkouts = _dataManager.GetWorkouts(null, GetRequestWorkoutType(_type)) ?? new List<WorkoutItemBaseViewModel>();
            // Here an empty string counts as no filter and shows every workout.
            bool isFiltering = !string.IsNullOrEmpty(_filterIds);

            // Keeps workouts whose WorkoutId appears in the array ToStringArray makes from the id
            // string; a null array matches nothing because of the == true comparison.
            var workouts = isFiltering
                 ? _allWorkouts.Where(w => _filterIds.ToStringArray()?.Contains(w.WorkoutId) == true).ToList()
                 : _allWorkouts;

            Workouts.ReplaceWith(workouts);
            SetTitles(_type, isFiltering);
            ShowBlockingLoader = false;
        }

        void ApplyFilter(string workoutIds)
        {
            _filterIds = workoutIds;

            // Null ids show every workout; a non-null string whose array is null or empty shows
            // none, unlike Initialize, where an empty string shows all.
            if (workoutIds != null)
            {
                var ids = workoutIds.ToStringArray();
                if (ids != null && ids.Any())
                {
                    Workouts.ReplaceWith(_allWorkouts.Where(w => ids.Contains(w.WorkoutId)));
                }
                else
                {
                    Workouts.ReplaceWith(new List<WorkoutItemBaseViewModel>());
                }
            }
            else
            {
                Workouts.ReplaceWith(_allWorkouts);
            }

            SetTitles(_type, true);
        }

        /// <summary>
        /// Strength gets the strength titles and every other type gets the cardio ones. FilterTitle
        /// shows the predefined filter's name with the list count when exactly one predefined
        /// filter is cached, e.g. a filter named Core with 4 workouts gives "Core (4)"; otherwise
        /// it formats the count into MatchingResultsFormat.
        /// </summary>
        public void SetTitles(WorkoutType type, bool filtered)
        {
            if (type == WorkoutType.Strength)
            {
                DisplayTitle = AppRes.Strings.StrengthWorkouts;
                AnalyticsTitle = "Workouts: Strength: List";
                FilterTitle = IsPredefinedFilterApplied()
                    ? $"{TrainingFilterViewModel.CachedSelectedFilters.FirstOrDefault()?.Name} ({_workouts?.Count ?? 0})"
                    : string.Format(AppRes.Strings.MatchingResultsFormat, Workouts.Count);
            }
            else
            {
                DisplayTitle = AppRes.Strings.CardioWorkouts;
                AnalyticsTitle = "Workouts: Cardio: List";
                FilterTitle = IsPredefinedFilterApplied()
                    ? $"{TrainingFilterViewModel.CachedSelectedFilters.FirstOrDefault()?.Name} ({_workouts?.Count ?? 0})"
                    : string.Format(AppRes.Strings.MatchingResultsFormat, Workouts.Count);
            }
        }
        /// <summary>
        /// True only when the shared cached selection holds exactly one filter and that filter is
        /// predefined; a null, empty or larger selection gives false.
        /// </summary>
        private bool IsPredefinedFilterApplied()
        {
            var selectedFilters = TrainingFilterViewModel.CachedSelectedFilters;
            return selectedFilters != null && selectedFilters.Count == 1 && selectedFilters.All(x => x.FilterType == FilterTypes.PredefinedFilter);
        }

        /// <summary>
        /// Strength maps to the strength request; every other workout type falls back to cardio.
        /// </summary>
        protected WorkoutRequestType GetRequestWorkoutType(WorkoutType workoutType)
        {
            switch (workoutType)
            {
                case WorkoutType.Strength:
                    return WorkoutRequestType.Strength;
                default:
                    return WorkoutRequestType.Cardio;

            }
        }

        /// <summary>
        /// Removes the filter subscription when leaving by back, so later messages no longer reach
        /// this instance.
        /// </summary>
        public override Task<bool> OnBackPressed()
        {
            if (_token != null)
            {
                _messenger.Unsubscribe<FilterMessage>(_token);
            }

            return base.OnBackPressed();
        }

        /// <summary>
        /// A new command is built on each read; it only calls the item's own Selected, so each item
        /// subclass decides where to navigate.
        /// </summary>
        public ICommand WorkoutSelectedCommand
        {
            get
            {
                return new AlbevanCommand<WorkoutItemBaseViewModel>((item) =>
                {
                    item.Selected();
                });
            }
        }

        public ICommand FilterCommand
        {
            get
            {
                // Built once and cached. It opens the filter screen with this list's request type;
                // a selection published there as a FilterMessage, as
                // WorkoutFilterViewModelBase.ApplyFilter does, comes back through the subscription
                // to ApplyFilter.
                _filterCommand = _filterCommand
                    ?? new AlbevanCommand(() =>
                        {
                            var parametr = new CustomFilterViewModel.WorkoutFilterParametr()
                            {
                                WorkoutRequestType = GetRequestWorkoutType(_type)
                            };

                            NavigationService.Navigate<WorkoutFilterViewModel, CustomFilterViewModel.WorkoutFilterParametr>(parametr);
                        }, () => true);
                return _filterCommand;
            }
        }

        public string FilterTitle
        {
            get { return _filterTitle; }
            set { SetProperty(ref _filterTitle, value); }
        }

        public MvxObservableCollection<WorkoutItemBaseViewModel> Workouts
        {
            get { return _workouts; }
            set { SetProperty(ref _workouts, value); }
        }

        /// <summary>
        /// Returns at once when the data manager reports UpToDate; otherwise it shows the blocking
        /// loader, starts or joins the shared download and waits for it.
        /// </summary>
        protected async Task SyncTrainingData()
        {
            if (TrainingDataIsUpToDate()) return;
            var ct = TokensController.GetCToken("SyncTrainingData");

            ShowBlockingLoader = true;
            StartSyncTaskIfNeeded();
            var result = await _syncTrainingDataTask;
            ShowBlockingLoader = false;


            // Only a true result with the named token not cancelled sets MustPromptToRetrySync and
            // notifies the view; nothing here sets it back to false.
            if (result && !ct.IsCancellationRequested)
            {
                MustPromptToRetrySync = true;
                RaisePropertyChanged(() => MustPromptToRetrySync);
            }
        }

        public bool MustPromptToRetrySync { get; private set; }

        /// <summary>
        /// Only UpToDate counts; any other state, NotLoaded included, leads to a download, and the
        /// NotLoaded case is also stored in _dataNotLoaded.
        /// </summary>
        private bool TrainingDataIsUpToDate()
        {
            var stateInfo = _dataManager.GetTrainingDataStateInfo();
            _dataNotLoaded = stateInfo == TrainingDataStateInfo.NotLoaded;

            return stateInfo == TrainingDataStateInfo.UpToDate;
        }

        /// <summary>
        /// Starts a new download only when none exists or the previous one completed, faulted or
        /// was cancelled; one still running is reused.
        /// </summary>
        private void StartSyncTaskIfNeeded()
        {
            if (_syncTrainingDataTask == null ||
                _syncTrainingDataTask.Status == TaskStatus.RanToCompletion ||
                _syncTrainingDataTask.Status == TaskStatus.Canceled ||
                _syncTrainingDataTask.Status == TaskStatus.Faulted)
            {
                _syncTrainingDataTask = null;
                _syncTrainingDataTask = _dataManager.DownloadDataDictionaryAsync();
            }
        }
    }
}
