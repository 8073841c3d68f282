namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails
{
    using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
    using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskManagers;
    using CYRINO.Health.Core.Resources;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;

    /// <summary>
    /// Class WeekDetailsReadOnlyViewModel.
    /// Implements the <see cref="CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions.BaseWeekDetailsViewModel" />
    /// </summary>
    /// <seealso cref="CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions.BaseWeekDetailsViewModel" />
    public class WeekDetailsReadOnlyViewModel : BaseWeekDetailsViewModel
    {
        /// <summary>
        /// Gets the task manager.
        /// </summary>
        /// <value>The task manager.</value>
        public override IWeekDetailsTaskManager TaskManager { get; } = new WeekDetailsReadOnlyTaskManager();

        /// <summary>
        /// The program data and status come from the base class through the programs manager; this
        /// view only reads them.
        /// </summary>
        public WeekDetailsReadOnlyViewModel(IProgramsManager programsManager)
            : base(programsManager)
        {
        }

        /// <summary>
        /// The weekly progress
        /// </summary>
        /// <value>The weekly progress.</value>
        public override string WeeklyProgress => string.Empty;

        /// <summary>
        /// Gets the close command.
        /// </summary>
        /// <value>The close command.</value>
        public override ICommand CloseCommand => OnBackPressedCommand;

        /// <summary>
        /// Called when [click task command].
        /// </summary>
        /// <param name="task">The task.</param>
        /// <returns>Task.</returns>
        protected override async Task OnClickTaskCommand(BaseTaskListItemViewModel task)
        {
            // In read-only mode a tap only opens the task; there is no vote or completion step.
            await OpenTask(task);
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <returns>Task.</returns>
        public override async Task Initialize()
        {
            await base.Initialize();
            // This must run after base.Initialize, because it reads StatusDetails and Parameter,
            // which that call is relied on to fill.
            UpdateWeekDetails();
        }

        /// <summary>
        /// Updates the week details.
        /// </summary>
        public override void UpdateWeekDetails()
        {
            // If no group matches, sessionGroup is null. The title then ends with an empty theme,
            // and the task manager receives null.
            var sessionGroup = StatusDetails.Program.SessionGroups.FirstOrDefault(x => x.SessionGroupId == Parameter.SessionGroupId);

            AnalyticsTitle = $"Program:{StatusDetails.Program.Name}:{sessionGroup?.Theme}";
            Mobile.Util.Analytics.TrackView(AnalyticsTitle);
            var list = TaskManager.GetAllTasksForGroup(ProgramStatusManager, sessionGroup);
            // The list is copied into a new instance, so a binding that watches for reference
            // changes on Tasks sees the update.
            Tasks = new System.Collections.Generic.List<BaseListItemElementViewModel>(list);
        }

        /// <summary>
        /// Called when [back pressed].
        /// </summary>
        /// <returns><c>true</c> if [back pressed] [the specified task]; otherwise, <c>false</c>.</returns>
        public override async Task<bool> OnBackPressed()
        {
            if (IsRefreshing)
            {
                IsRefreshing = false;
            }

            // While a task is opening, back only cancels that open and stays on the page.
            // Returning false tells the caller the back press was not consumed as navigation.
            if (ShowBlockingLoader)
            {
                ShowBlockingLoader = false;
                TokensController.CancelCToken(OpenTaskCts);
                return false;
            }

            // Only iOS closes the view here; on other platforms returning true leaves the close to
            // the caller.
            if (AppRes.Platform == PlatformType.iOS)
            {
                await NavigationService.Close(this);
            }

            return true;
        }
    }
}
