/*
 * Shows a program recap as two tabbed pages, Results and Materials. Initialize builds and
 * initializes a RecapOverviewModel, and InitViewModel then creates the two tab view models and
 * their tab buttons. InitViewModel awaits each page's Initialize before it raises change
 * notifications. CurrentIndex holds the selected tab and records an analytics view whenever it is
 * set. The Results tab receives Refresh as a callback: Refresh synchronizes the program status
 * and, on success, rebuilds every tab from scratch. A back press while the blocking loader is
 * visible cancels both pages first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Materials;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Results;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Abstractions;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap
{
    public class ProgramRecapViewModel : BaseProgramRecapViewModel
    {
        private readonly IProgramsManager _programsManager;
        private readonly ICommonWorkoutDataManager _workoutDataManager;

        public bool IsTabsInitialized { get; private set; }
        public ProgramResultsTabViewModel ResultsTabViewModel { get; private set; }
        public ProgramMaterialsTabViewModel MaterialsTabViewModel { get; private set; }
        public RecapInfoHeaderItemViewModel RecapInfoModel { get; private set; }
        /// <summary>
        /// Starts as an empty list, so bindings have a value before InitViewModel replaces it.
        /// </summary>
        public List<CommonTab> Tabs { get; private set; } = new List<CommonTab>();
        /// <summary>
        /// Starts empty, so OnBackPressed can iterate it safely even before the pages exist.
        /// </summary>
        public List<IProgramRecapTab> Pages { get; private set; } = new List<IProgramRecapTab>();
        protected IRecapOverviewModel RecapOverviewModel { get; private set;}

        public ProgramRecapViewModel(IProgramsManager programsManager, ICommonWorkoutDataManager workoutDataManager)
        {
            _programsManager = programsManager;
            _workoutDataManager = workoutDataManager;

            //For resource managers need to ensure later to show overview props, we do not use DisplayTitle there
            DisplayTitle = "Guide Recap";
            AnalyticsTitle = DisplayTitle;
        }

        public override async Task Initialize()
        {
            var program = _programsManager.CurrentUserProgramsManager.GetProgramStatusDataManager(Parameter.UserProgramStatusId, Parameter.ProgramId);
            RecapOverviewModel = new RecapOverviewModel(program, this);
            RecapOverviewModel.Init();
            
            await InitViewModel();
        }

        private async Task InitViewModel()
        {
            // Refresh is handed to the Results tab, so that tab can trigger a status sync and a
            // full rebuild of this view model.
            ResultsTabViewModel = new ProgramResultsTabViewModel(RecapOverviewModel, _workoutDataManager, Refresh);
            MaterialsTabViewModel = new ProgramMaterialsTabViewModel(RecapOverviewModel);

            // The page order must match the tab order and the 0 and 1 cases in CurrentIndex.
            Pages = new List<IProgramRecapTab>
            {
                ResultsTabViewModel,
                MaterialsTabViewModel
            };

            Tabs = new List<CommonTab>
            {
                new CommonTab("RESULTS", ShowResultsTab, true),
                new CommonTab("MATERIALS", ShowMaterialsTab, false)
            };
            
            // Taken from the overview model after Init has run, and read again whenever Refresh
            // calls this method.
            RecapInfoModel = RecapOverviewModel.RecapInfoModel;

            //For page adapters need be init before property on ui will be changed (XAML bindings on changed properties direct in constructor does not work)
            foreach (var page in Pages)
            {
                await page.Initialize();
            }
            // Set only after every page has finished initializing.
            IsTabsInitialized = true;

            // The properties above have private setters that raise no notifications of their own,
            // so a single broadcast publishes them all at once.
            RaiseAllPropertiesChanged();
        }

        private int _currentIndex;

        public int CurrentIndex
        {
            get { return _currentIndex; }
            set 
            {
                void TrackTab()
                {
                    // Reads the field after it has been assigned below, so the newly selected tab
                    // is the one tracked. Any index other than 0 or 1 is not tracked.
                    switch (_currentIndex)
                    {
                        case 0:
                            Mobile.Util.Analytics.TrackView("Tab: Results");
                            break;
                        case 1:
                            Mobile.Util.Analytics.TrackView("Tab: Materials");
                            break;
                    }
                }
                
                _currentIndex = value;
                // The view is tracked on every set, even when the value is unchanged.
                TrackTab();
                RaisePropertyChanged(() => CurrentIndex);
            }
        }

        public ICommand ShowResultsTab => new AlbevanCommand(() => CurrentIndex = 0);

        public ICommand ShowMaterialsTab => new AlbevanCommand(() => CurrentIndex = 1);

        /// <summary>
        /// The equality check avoids tracking the same tab twice. For example, if the pager reports
        /// index 1 while CurrentIndex is already 1, nothing is set or tracked.
        /// </summary>
        public ICommand PageChangedCommand => new AlbevanCommand<int>(index =>
        {
            if (CurrentIndex != index)
                CurrentIndex = index;
        });

        protected async Task Refresh()
        {
            // The token is taken before the network call, so a cancellation during the sync drops
            // the result.
            var token = TokensController.GetCToken(nameof(RecapOverviewModel.SyncronizeStatusAsync));
            
            var status = await RecapOverviewModel.SyncronizeStatusAsync();
            if (token.IsCancellationRequested)             
                return;

            if (status == NetworkStatus.Success)
            {
                // A successful sync replaces both tab view models, Pages and Tabs with new
                // instances.
                await InitViewModel();
            }
            else
            {
                // Any non-success status is passed to the shared failure handling for this view
                // model.
                await this.DefaultHandlingOnFailedResponse(status);
            }
        }
        
        public override Task<bool> OnBackPressed()
        {
            if (ShowBlockingLoader)
            {
                // Every page is asked to cancel its work before the loader is hidden.
                Pages.ForEach(page => { page.Cancel(); });
                ShowBlockingLoader = false;
            }
            return base.OnBackPressed();
        }

        public override void OnFinished()
        {
            base.OnFinished();
            // Disposed only if Initialize has created it.
            RecapOverviewModel?.Dispose();
        }

        /// <summary>
        /// The flag the overview writes into the presentation bundle when it replaces itself with
        /// the recap.
        /// </summary>
        public class ProgramRecapParam
        {
            public ProgramRecapParam(bool value)
            {
                Value = value;
            }

            public bool Value { get; }
        }
    }
}
