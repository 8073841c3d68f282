/*
 * Hosts the two-tab health summary screen, with a recommendations tab and a results tab built as
 * child view models from the injected services. Initialize creates both children, publishes them
 * as Pages in recommendations-then-results order, and initializes them concurrently.
 * PageChangedCommand moves CurrentIndex, whose setter logs an analytics view for that tab, so the
 * Pages order must match the indexes handled in TrackTab. The results tab's retake button is wired
 * to this screen's RetakeClickCommand, and OnFinished is forwarded to the recommendations child.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Coach.ViewModels;
using CYRINO.Health.Core.Modules.HealthAssessment.Services;
using CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Recommendations;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Result;
using CYRINO.Health.Core.Modules.Programs;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Modules.Workouts;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels.Extensions.Openers;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Mobile.Util;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels
{
    public class HealthAssessmentSummaryViewModel : AlbevanViewModel, IHealthAssessmentSummaryViewModel
    {
        public HealthAssessmentSummaryViewModel(
            IHealthAssessmentDataManager healthAssessmentDataManager,
            IProgramsManager programsManager,
            IMembershipService membershipService,
            ISettingsService settingsService,
            IWorkoutDataManager workoutDataManager,
            IVideoDataManager videoDataManager)
        {
            // AnalyticsTitle is copied from DisplayTitle, so both read Health Summary.
            DisplayTitle = "Health Summary";
            AnalyticsTitle = DisplayTitle;
            _healthAssessmentDataManager = healthAssessmentDataManager;
            _programsManager = programsManager;
            _membershipService = membershipService;
            _settingsService = settingsService;
            _workoutDataManager = workoutDataManager;
            _videoDataManager = videoDataManager;
        }

        public override async System.Threading.Tasks.Task Initialize()
        {
            // The children are built here, after the constructor has stored every service they are
            // handed.
            _recomendationsViewModel = CreateRecomendationsTabViewModel();
            _resultsViewModel = CreateResultsTabViewModel();
            // Index 0 is recommendations and index 1 is results, matching the cases in TrackTab.
            Pages = new List<IBaseViewModel> { _recomendationsViewModel, _resultsViewModel};
            // Both child initializations run together, and this method completes only when both
            // have finished; if either throws, the awaited WhenAll rethrows.
            await System.Threading.Tasks.Task.WhenAll(new List<System.Threading.Tasks.Task>
            {
                _resultsViewModel.Initialize(),
                _recomendationsViewModel.Initialize(),
            });

        }

        private const string HealthSummaryRecomendations = "Health Summary Recommendations";
        private const string HealthSummaryResults = "Health Summary Results";

        private readonly IHealthAssessmentDataManager _healthAssessmentDataManager;
        private readonly IProgramsManager _programsManager;
        private readonly IMembershipService _membershipService;
        private readonly ISettingsService _settingsService;
        private readonly IVideoDataManager _videoDataManager;
        private readonly IWorkoutDataManager _workoutDataManager;
        private HealthAssessmentSummaryRecommendationsViewModel _recomendationsViewModel;
        private HealthAssessmentSummaryResultsViewModel _resultsViewModel;
        private ICommand _callClickCommand;
        private ICommand _pageChangedCommand;
        private ICommand _clickCommand;
        private List<IBaseViewModel> _pages;
        private int _currentIndex;

        /// <summary>
        /// The nested initializer has no new, so it assigns ClickCommand on the child's existing
        /// SummaryButtonItemViewModel instance; the retake row in the results list therefore runs
        /// this screen's RetakeClickCommand.
        /// </summary>
        public HealthAssessmentSummaryResultsViewModel CreateResultsTabViewModel() => new HealthAssessmentSummaryResultsViewModel(_healthAssessmentDataManager, _membershipService)
        {
            SummaryButtonItemViewModel =
            {
                ClickCommand = RetakeClickCommand,
            },
        };


        public HealthAssessmentSummaryRecommendationsViewModel CreateRecomendationsTabViewModel()
        {
            // Each call requests a token under the key Summary; the child receives this screen
            // wrapped in a WeakReference together with the services it needs.
            var ctoken = TokensController.GetCToken("Summary");
            return new HealthAssessmentSummaryRecommendationsViewModel(new WeakReference(this), _healthAssessmentDataManager, _programsManager, _settingsService, _videoDataManager, _workoutDataManager, ctoken);
        }

        public List<IBaseViewModel> Pages
        {
            get
            {
                return _pages;
            }
            set
            {
                _pages = value;
                // Bindings are notified on every assignment, even when the same list is assigned
                // again.
                RaisePropertyChanged(nameof(Pages));
            }
        }

        private void TrackTab(int index)
        {
            // Indexes other than 0 and 1 log nothing.
            switch (index)
            {
                case 0:
                    Analytics.TrackView(HealthSummaryRecomendations, null);
                    break;
                case 1:
                    Analytics.TrackView(HealthSummaryResults, null);
                    break;
            }
        }

        public ICommand PageChangedCommand
        {
            get
            {
                return _pageChangedCommand ?? (_pageChangedCommand = new AlbevanCommand<int>(index =>
                {
                    // The guard skips reassigning the index that is already shown; because the
                    // CurrentIndex setter tracks on every set, reselecting the visible tab would
                    // otherwise log a second view.
                    if (CurrentIndex != index)
                    {
                        CurrentIndex = index;
                    }
                }));
            }
        }

        public int CurrentIndex
        {
            get
            {
                return _currentIndex;
            }
            set
            {
                SetProperty(ref _currentIndex, value);
                // TrackTab runs after SetProperty on every assignment, whether or not the value
                // changed.
                TrackTab(_currentIndex);
            }
        }

        public ICommand CallClickCommand
        {
            get
            {
                return _callClickCommand ?? (_callClickCommand = new AlbevanCommand(() =>
                {
                    // The action is logged against this screen's analytics title before navigating
                    // to the coaching screen.
                    AnalyticsEx.TrackAction("Go to App: Contact a Coach", AnalyticsTitle);
                    NavigationService.Navigate<CoachingViewModel>();
                }));
            }
        }

        public ICommand RetakeClickCommand
        {
            get
            {
                // The command is cached in _clickCommand. The value returned by CanExecuteCommand
                // at the moment the command is built is passed as its canExecute.
                return _clickCommand ?? (_clickCommand = new AlbevanAsyncCommand(async () =>
                {
                    try
                    {
                        var ctoken = TokensController.GetCToken("Retake");
                        await AlbevanViewModelHealthAssessementOpener.OpenHealthAssessmentQuestionnaire<AlbevanViewModelParameter>(this, _membershipService.CurrentMember.PartyId, ctoken);
                    }
                    catch (System.OperationCanceledException)
                    {
                        // A cancelled open hides the blocking loader so the screen can be used
                        // again; any other exception is not caught here.
                        ShowBlockingLoader = false;
                    }
                }, canExecute: this.CanExecuteCommand()));
            }
        }

        public override void OnFinished()
        {
            // The recommendations child is notified first. The null check covers OnFinished
            // arriving before Initialize has created the child.
            _recomendationsViewModel?.OnFinished();
            base.OnFinished();
        }

    }
}
