/*
 * Abstract base for a program's overview screen. Initialize builds an OverviewModel for the user's
 * program status from the navigation parameter, and every later member reads it. Subclasses supply
 * UpdateScreenAsync, which runs each time the screen appears and after a successful Refresh.
 * Commands navigate to coach contact, program details and week details. Completing a program runs
 * through a confirmation dialog, the status manager, a congratulation modal and finally a recap
 * page that replaces this screen. OnFinished disposes the model and the held subscription.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Models.NavigationModels;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session.Items;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Resources;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Mobile.Logging;
using MvvmCross.Core.ViewModels;
using CYRINO.ProgramService.Dto;
using CYRINO.Mobile.Util;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Abstractions
{
    /// <summary>
    /// Marks this screen as belonging to the Programs tab of the bottom navigation bar.
    /// </summary>
    [BottomNavigation(TabBarType.Programs)]
    public abstract class BaseProgramOverviewViewModel : AlbevanViewModel<ProgramsNavigationParameter>
    {
        private readonly IMvxMessenger _messenger;
        private readonly IProgramsManager _programsManager;

        private bool _isCoachingEnabled;
        private bool _isCanCompleted;
        private string _logoImage;
        private string _actionMenuTitle;
        /// <summary>
        /// Disposed and cleared in OnFinished.
        /// </summary>
        private IDisposable _token;
        private SessionItemViewModel _currentSession;
        private ICommand _openWeekDetailsCommand;
        private bool _isRefreshing;
        private ICommand _viewProgramDetailsCommand;

        public IOverviewModel OverviewModel { get; set; }

        public string ActionButtonViewDetailsTitle { get; } = "View Program Details";

        public string ActionButtonCompleteProgramTitle { get; } = "Complete Program";

        protected BaseProgramOverviewViewModel(
            IMvxMessenger messenger,
            IProgramsManager programsManager)
        {
            _messenger = messenger;
            _programsManager = programsManager;
        }


        /// <summary>
        /// Must run before any member that reads OverviewModel, because the analytics call and the
        /// commands dereference it. The status manager is looked up by
        /// Parameter.UserProgramStatusId.
        /// </summary>
        public override Task Initialize()
        {
            IProgramStatusDataManager programStatusDataManager = _programsManager.CurrentUserProgramsManager.GetProgramStatusDataManager(Parameter.UserProgramStatusId);
            OverviewModel = new OverviewModel(programStatusDataManager);

            Analytics.TrackView($@"Programs: {OverviewModel.StatusDetails.Program.Name} Overview");
            return base.Initialize();
        }


        /// <summary>
        /// UpdateScreenAsync is started but not awaited, so this method returns before the screen
        /// update finishes.
        /// </summary>
        public override void ScreenAppearing()
        {
            base.ScreenAppearing();
            UpdateScreenAsync();
        }

        /// <summary>
        /// Fills the bindable state from OverviewModel. It is called from ScreenAppearing and from
        /// Refresh when synchronization succeeds.
        /// </summary>
        protected abstract Task UpdateScreenAsync();

        public bool IsCanCompleted
        {
            get => _isCanCompleted;
            set => SetProperty(ref _isCanCompleted, value);
        }

        public bool IsCoachingEnabled
        {
            get => _isCoachingEnabled;
            set => SetProperty(ref _isCoachingEnabled, value);
        }


        public string LogoImage
        {
            get => _logoImage;
            set => SetProperty(ref _logoImage, value);
        }

        public string ActionMenuTitle
        {
            get => _actionMenuTitle;
            set => SetProperty(ref _actionMenuTitle, value);
        }

        /// <summary>
        /// Expression-bodied, so each read creates a new command. Only the program id is passed to
        /// the coach screen.
        /// </summary>
        public ICommand ContactCoachCommand => new AlbevanCommand(() =>
        {
            ProgramsNavigationParameter param = new ProgramsNavigationParameter(Parameter.ProgramId);
            NavigationService.Navigate<ContactCoach.ContactCoachLaurenViewModel, ProgramsNavigationParameter>(param);
        });

        public SessionItemViewModel CurrentSession
        {
            get => _currentSession;
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            // SetProperty, used elsewhere, skips equal values.
            set
            {
                _currentSession = value;
                RaisePropertyChanged(() => CurrentSession);
            }
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        /// <summary>
        /// Created once and cached through ??=. Both the program id and the user status id are
        /// passed on.
        /// </summary>
        public ICommand ViewProgramDetailsCommand =>
            _viewProgramDetailsCommand ??= new AlbevanAsyncCommand(async () =>
            {
                ProgramsNavigationParameter param = new ProgramsNavigationParameter(Parameter.ProgramId, Parameter.UserProgramStatusId);
                await NavigationService.Navigate<ProgramDetailsViewModel, ProgramsNavigationParameter>(param);
            });

        public ICommand OpenWeekDetailsCommand =>
            _openWeekDetailsCommand ??= new AlbevanAsyncCommand<SessionItemViewModel>(GoToWeekDetails);

        /// <summary>
        /// A new command is built on each read. When the user confirms, the program is marked
        /// complete through the status manager. The completion message of the session group tied to
        /// the first CompleteProgram content is then shown in a congratulation modal. Only a
        /// successful modal result leads to the recap page. IsRefreshing stays true for the whole
        /// sequence.
        /// </summary>
        public ICommand CompleteProgramAsync =>
            new AlbevanAsyncCommand(async () =>
            {
                bool isSuccessConfirmationDialog = await AlertDialogService.ShowConfirmationDialog(CompleteProgramDialog.Title, CompleteProgramDialog.Message, CompleteProgramDialog.PositiveButtonText, CompleteProgramDialog.NegativeButtonText);

                if (isSuccessConfirmationDialog)
                {
                    IsRefreshing = true;
                    try
                    {
                    $"Program Completed: [{OverviewModel.StatusDetails.Program.Name}]".TrackAction(AnalyticsTitle);

                    await _programsManager.CurrentUserProgramsManager.GetProgramStatusDataManager(Parameter.UserProgramStatusId).CompleteProgramAsync();

                    // If no CompleteProgram content exists, the ?. in the next lookup yields null.
                    // When no group matches, Body ends up null through
                    // sessionGroupModel?.CompletionMessage.
                    SessionContentModel sessionContentModel = OverviewModel.StatusDetails.Program.FindProgramSessionContent(ContentType.CompleteProgram).FirstOrDefault();
                    SessionGroupModel sessionGroupModel = OverviewModel.Program.SessionGroups.FirstOrDefault(x => x.SessionGroupId == sessionContentModel?.SessionGroupId);

                    ProgramCongratulationViewModel.ProgramCongratulationParams programCongratulationModalParams = new ProgramCongratulationViewModel.ProgramCongratulationParams
                    {
                        Note = $"Remember, {OverviewModel.Program.Name} content is\navailable to you via the Wellspring app\nwhen you need a refresher.",
                        Body = sessionGroupModel?.CompletionMessage
                    };

                    BooleanInterrupterResult result = await NavigationService.Navigate<ProgramCongratulationViewModel, ProgramCongratulationViewModel.ProgramCongratulationParams, BooleanInterrupterResult>(programCongratulationModalParams);
                    if (result.Success)
                    {
                        GoToProgramRecapPage();
                    }

                    }
                    finally
                    {
                        // Runs even when an earlier await throws, so IsRefreshing is always cleared.
                        IsRefreshing = false;
                    }
                }
            });

        /// <summary>
        /// Null-conditional calls let this run even if Initialize never created the model or the
        /// token was never set. Clearing _token prevents a second disposal.
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();
            OverviewModel?.Dispose();
            _token?.Dispose();
            _token = null;
        }

        /// <summary>
        /// Replaces this overview in the navigation stack instead of pushing, so going back does
        /// not return to it. The recap with tabs is used only when the program has a progress
        /// overview. The bundle carries a ProgramRecapParam built with false.
        /// </summary>
        private void GoToProgramRecapPage()
        {
            ProgramsNavigationParameter param = new ProgramsNavigationParameter(Parameter.ProgramId, Parameter.UserProgramStatusId);
            MvxBundle bundle = new MvxBundle();
            bundle.Write(new ProgramRecapViewModel.ProgramRecapParam(false));

            if (OverviewModel.HasProgressOverview)
            {
                NavigationService.Replace<BaseProgramOverviewViewModel, ProgramRecapViewModel, ProgramsNavigationParameter>(param, bundle);
            }
            else
            {
                NavigationService.Replace<BaseProgramOverviewViewModel, ProgramRecapNoTabsViewModel, ProgramsNavigationParameter>(param, bundle);
            }
        }

        /// <summary>
        /// ConfigureAwait(false) lets the code after synchronization run off the original context.
        /// Cancellation is checked only once, after the sync returns. A cancelled refresh therefore
        /// skips both the screen update and the failure handling, but it does not stop the sync
        /// itself.
        /// </summary>
        protected async Task Refresh(CancellationToken token)
        {
            NetworkStatus response = await OverviewModel.SyncronizeStatusAsync().ConfigureAwait(false);

            if (token.IsCancellationRequested)
            {
                return;
            }

            if (response == NetworkStatus.Success)
            {
                await UpdateScreenAsync();
            }
            else
            {
                await this.DefaultHandlingOnFailedResponse(response);
            }
        }

        /// <summary>
        /// Falls back to the default coach label when the model, status, program or heading is
        /// missing, or when the heading is blank.
        /// </summary>
        public string ActionButtonContactCoachTitle
        {
            get
            {
                string title = OverviewModel?.StatusDetails?.Program?.CoachingHeading;
                if (string.IsNullOrWhiteSpace(title))
                {
                    title = "Contact Coach Jordan";
                }

                return title;
            }
        }

        /// <summary>
        /// Stores the tapped session and tracks the tap. It then opens the read-only week details
        /// when the model is in read-only mode, and the editable one otherwise.
        /// </summary>
        private async Task GoToWeekDetails(SessionItemViewModel session)
        {
            CurrentSession = session;
            $"Button: {session.Theme}".TrackAction(AnalyticsTitle);

            BaseWeekDetailsViewModel.WeekDetailsNavigationParameter parameter = new BaseWeekDetailsViewModel.WeekDetailsNavigationParameter(Parameter.ProgramId, Parameter.UserProgramStatusId, session.SessionGroupId, session.Theme, session.Name);
            if (OverviewModel.IsReadOnlyMode)
            {
                await NavigationService.Navigate<WeekDetailsReadOnlyViewModel, BaseWeekDetailsViewModel.WeekDetailsNavigationParameter>(parameter);
            }
            else
            {
                await NavigationService.Navigate<WeekDetailsViewModel, BaseWeekDetailsViewModel.WeekDetailsNavigationParameter>(parameter);
            }

            // Keeps the command's task running for one more second after navigation completes.
            await Task.Delay(1000);
        }
    }
}
