/*
 * Shows a program overview as swipeable tabs. Initialize first subscribes to goal updates. It then
 * builds the tabs from the program. A collection program gets one tab per collection. Any other
 * program gets a sessions tab and, when the program has a progress overview, a progress tab. Both
 * kinds end with a details tab. UpdateScreenAsync copies the header values, records an analytics
 * action for the first tab and initializes each tab. A goal update is only stored, and the next
 * ScreenAppeared runs UpdateScreenAsync again. OnFinished passes the back navigation to every tab
 * and ends the subscription.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Dialogs;
using MvvmCross.Plugins.Messenger;
using System.Windows.Input;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.ProgramDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session;
using CYRINO.Health.Core.ViewModels.Interfaces;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Messages;
using CYRINO.Mobile.Util;
using CYRINO.Health.Core.Modules.Programs.Models.NavigationModels;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.ProgramService.Dto;
using AlbevanAnalytics = CYRINO.Health.Core.Extensions.AnalyticsEx;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview
{
    using System.Collections.Generic;
    using System.Linq;

    public class ProgramOverviewViewModel : BaseProgramOverviewViewModel
    {
        private readonly IMvxMessenger _messenger;
        private readonly ICommonWorkoutDataManager _workoutDataManager;
        private int _currentIndex;
        private AlbevanCommand<int> _pageChangedCommand;
        private GoalUpdateMessage _goalUpdateMessage;
        /// <summary>
        /// The messenger keeps subscriptions only while their token is referenced, so this field
        /// keeps the goal subscription alive until Unsubscribe.
        /// </summary>
        private MvxSubscriptionToken _tokenGoalUpdate;

        public List<BaseOverviewTabViewModel> Tabs { get; set; } = new List<BaseOverviewTabViewModel>();

        public ProgramOverviewViewModel(IMvxMessenger messenger, IProgramsManager programsManager, ICommonWorkoutDataManager workoutDataManager)
            : base(messenger, programsManager)
        {
            _messenger = messenger;
            _workoutDataManager = workoutDataManager;
        }

        public override async System.Threading.Tasks.Task Initialize()
        {
            // Subscribing before the base initialization means a goal update that arrives while
            // the screen loads is still stored.
            Subscribe();
            await base.Initialize();

            if (OverviewModel.StatusDetails.Program.ProgramType == ProgramTypes.Collection)
            {
                var tabs = new List<BaseOverviewTabViewModel>();

                foreach (var collection
                    in OverviewModel.StatusDetails.Program.Collections)
                {
                    // Every collection tab shares this screen's OpenWeekDetailsCommand.
                    tabs.Add(new CollectionTabViewModel(collection){ OpenWeekDetailsCommand = OpenWeekDetailsCommand });
                }

                // The details tab comes last in both layouts, and it gets CompleteProgramAsync as
                // its completion callback.
                tabs.Add(new ProgramDetailsTabViewModel(OverviewModel, CompleteProgramAsync));

                Tabs = tabs;
            }
            else {
                var tabs = new List<BaseOverviewTabViewModel>();
                // The tab gets a delegate instead of a direct reference, so it can start a refresh
                // of this screen under the shared "Refresh" token.
                tabs.Add(new SessionsTabViewModel(OverviewModel,
                    () => Refresh(TokensController.GetCToken("Refresh")))
                { OpenWeekDetailsCommand = OpenWeekDetailsCommand });

                if (OverviewModel.StatusDetails.Program.HasProgressOverview)
                {
                    tabs.Add(new ProgressTabViewModel(OverviewModel, _workoutDataManager,
                        () => Refresh(TokensController.GetCToken("Refresh"))));
                }

                tabs.Add(new ProgramDetailsTabViewModel(OverviewModel, CompleteProgramAsync));

                // Tabs is a plain auto-property, so replacing it raises no change notification. It
                // is set here before UpdateScreenAsync reads it.
                Tabs = tabs;
            }

            await UpdateScreenAsync();
        }

        public int CurrentIndex
        {
            get => _currentIndex;
            set => SetProperty(ref _currentIndex, value);
        }

        protected override async System.Threading.Tasks.Task UpdateScreenAsync()
        {
            IsCoachingEnabled = OverviewModel.IsCoachingEnabled;
            LogoImage = OverviewModel.LogoImage;
            ActionMenuTitle = OverviewModel.ActionMenuTitle;
            IsCanCompleted = OverviewModel.StatusDetails.Program.FindProgramSessionContent(ContentType.CompleteProgram).Any();
            // With no tabs, FirstOrDefault gives null and the tracked title becomes an empty
            // string. After Initialize, the details tab is always present.
            AlbevanAnalytics.TrackAction($"{Tabs.FirstOrDefault()?.DisplayTitle}", AnalyticsTitle);

            foreach (var tab in Tabs)
            {
                // Tabs are initialized one at a time, in tab order. Each one is awaited before the
                // next starts.
                await tab.Initialize();
            }
        }

        public ICommand PageChangedCommand =>
            _pageChangedCommand ?? (_pageChangedCommand = new AlbevanCommand<int>((index) =>
            {
                // A repeated event for the page already shown is ignored, so analytics records
                // only real page changes.
                if (CurrentIndex != index)
                {
                    CurrentIndex = index;
                    // The index is used directly, so an index outside Tabs throws.
                    var vst = Tabs[index];
                    AlbevanAnalytics.TrackAction($"{vst.DisplayTitle}", AnalyticsTitle);
                }
            }));

        public override void OnFinished()
        {
            base.OnFinished();

            foreach (var programTasksViewModel in Tabs)
            {
                // Every tab gets the back-button call before the goal subscription is removed.
                programTasksViewModel.BackButtonClick();
            }

            Unsubscribe();
        }

        private void Subscribe()
        {
            _tokenGoalUpdate = _messenger.Subscribe<GoalUpdateMessage>(GoalUpdate);
        }

        private void Unsubscribe()
        {
            _messenger.Unsubscribe<GoalUpdateMessage>(_tokenGoalUpdate);
        }

        private void GoalUpdate(GoalUpdateMessage goalUpdateMessage)
        {
            // Only the latest message is kept, and only whether one exists matters in
            // ScreenAppeared.
            _goalUpdateMessage = goalUpdateMessage;
        }

        public override void ScreenAppeared()
        {
            if (_goalUpdateMessage != null)
            {
                // The update is started without awaiting. The message is cleared at once, so
                // another update arriving during the run sets the flag again.
                TaskHelper.RunNotAwaited(UpdateScreenAsync());
                _goalUpdateMessage = null;
            }
        }
    }
}
