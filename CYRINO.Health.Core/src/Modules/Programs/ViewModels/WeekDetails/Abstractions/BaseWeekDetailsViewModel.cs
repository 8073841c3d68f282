/*
 * Serves as the base for a screen showing one week of a user program. Initialize resolves the
 * program status data manager from the navigation ids and subscribes to its status-details change
 * event. It also loads the current details and takes the week title and theme from the parameter.
 * Task taps go through ClickOnTaskCommand: non-task rows are ignored, and tasks go to the
 * subclass's OnClickTaskCommand, followed by a short delay. Refresh synchronizes the status and,
 * on success, calls the subclass's UpdateWeekDetails. OnFinished undoes the subscription and
 * finishes every task row, so it relies on Initialize having run.
 */
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Models.NavigationModels;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Plugins.Location;
using EventHandler = System.EventHandler;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Resources;
using CYRINO.Mobile.Util;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions
{
    public abstract class BaseWeekDetailsViewModel : AlbevanViewModel<BaseWeekDetailsViewModel.WeekDetailsNavigationParameter>
    {
        /// <summary>
        /// Keys passed to TokensController; Refresh uses RefreshCts.
        /// </summary>
        protected const string RefreshCts = "RefreshCancellation";
        protected const string OpenTaskCts = "OpenTaskCancellation";
        protected const string InitialLoadCts = "InitialLoadCancellation";
        protected const int ProgressAnimationTime = 500;
        /// <summary>
        /// The time in milliseconds the click handler waits after each task reaction.
        /// </summary>
        protected const int DisableMulticlickDelayMs = 500;
        
        protected readonly IProgramsManager ProgramsManager;
        
        /// <summary>
        /// The default value is picked per platform through AppRes.PlatformValue.
        /// </summary>
        public bool AndroidScreenAppearingAnimationCompleted { get; set; } = AppRes.PlatformValue(true, false);
         
        public abstract IWeekDetailsTaskManager TaskManager { get; }
        public abstract ICommand CloseCommand { get; }

        /// <summary>
        /// Reaction on click by currently available task
        /// </summary>
        protected abstract Task OnClickTaskCommand(BaseTaskListItemViewModel task);
        public abstract void UpdateWeekDetails();
        
        /// <summary>
        /// Starts as an empty list, so OnFinished can loop over it even when no tasks were ever
        /// loaded.
        /// </summary>
        private List<BaseListItemElementViewModel> _tasks = new List<BaseListItemElementViewModel>();

        protected BaseWeekDetailsViewModel(IProgramsManager programsManager) : base()
        {
            ProgramsManager = programsManager;
        }

        public override Task Initialize()
        {
            ProgramStatusManager = ProgramsManager.CurrentUserProgramsManager.GetProgramStatusDataManager(Parameter.UserProgramStatusId, Parameter.ProgramId);
            // This subscription is matched by the unsubscription in OnFinished.
            ProgramStatusManager.OnStatusDetailsChangedEvent += ProgramStatusManager_OnStatusDetailsChangedEvent;

            StatusDetails = ProgramStatusManager.GetStatusDetails();

            // The title must be non-null, because the WeekNumberText getter calls ToLower on it.
            WeekNumberText = Parameter.Title;
            WeekTheme = Parameter.Theme;
            
            return base.Initialize();
        }

        public List<BaseListItemElementViewModel> Tasks
        {
            get { return _tasks; }
            set { SetProperty(ref _tasks, value); }
        }

        public virtual string WeeklyProgress { get; set; }
        
        public XStyle WeekNameStyle { get; } = new XStyle()
        {
            Font = FontType.System_Regular,
            Size = 12,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Green,
			Text_Pressed= AppRes.ColorGuide.Green,
			Text_Disabled= AppRes.ColorGuide.Green
        };

        private string _weekTheme;
        public string WeekTheme
        {
            get { return _weekTheme; }
            set { SetProperty(ref _weekTheme, value); }
        }
        
        private string _weekNumberText;
        public string WeekNumberText
        {
            // Stores the text as given and returns it in lowercase.
            get { return _weekNumberText.ToLower(); }
            set { SetProperty(ref _weekNumberText, value); }
        }
        
        public int TotalTasks { get; set; }

        public BaseTaskListItemViewModel SelectedTask { get; set; }
        
        public XStyle WeekThemeStyle { get; } = new XStyle()
        {
            Font = FontType.RobotoSlab_Light,
            Size = 21,
            LetterSpacing = 0.2f,
			LineHeight=26f,
            Text = AppRes.ColorGuide.Gray4,
			Text_Pressed= AppRes.ColorGuide.Gray4,
			Text_Disabled= AppRes.ColorGuide.Gray4
        };

        public XStyle WeekProgressStyle { get; } = new XStyle()
        {
            Font = FontType.RobotoSlab_Light,
            Size = 12,
            LetterSpacing = 0.1f,
			Text = AppRes.ColorGuide.Gray5,
			Text_Pressed= AppRes.ColorGuide.Gray5,
			Text_Disabled= AppRes.ColorGuide.Gray5
        };
        
        public IProgramStatusDataManager ProgramStatusManager { get; set; }
        public IUserProgramStatusDetailsModel StatusDetails { get; set; }

        private ICommand _clickOnTaskCommand;
        public ICommand ClickOnTaskCommand =>
            _clickOnTaskCommand ?? (_clickOnTaskCommand = new AlbevanAsyncCommand<BaseListItemElementViewModel>(
                async item => { 
                    // Rows that are not tasks return at once, without the multiclick delay.
                    if(TaskManager.IsNotTask(item,out var task))
                        return;
                
                    await OnClickTaskCommand(task);
                    // Keeps the handler running for DisableMulticlickDelayMs after the task
                    // reaction finishes.
                    await Task.Delay(DisableMulticlickDelayMs);
                }, CanExecuteClickOnTaskCommand<BaseListItemElementViewModel>()));

        /// <summary>
        /// Subclasses can override this; by default task taps are blocked while a refresh is
        /// running.
        /// </summary>
        protected virtual Func<TViewModel, bool> CanExecuteClickOnTaskCommand<TViewModel>()
        {
            return model => !IsRefreshing;
        }
        
        /// <summary>
        /// Each read of this property builds a new command instance, and IsRefreshing stays true
        /// for the whole of Refresh.
        /// </summary>
        public ICommand RefreshCommand => new AlbevanAsyncCommand(async () => {
            IsRefreshing = true;

            await Refresh();
            IsRefreshing = false;
        });
        
        public virtual async Task Refresh()
        {
            var token = TokensController.GetCToken(RefreshCts);

            // Because of ConfigureAwait(false), the code after this line, including
            // UpdateWeekDetails and the failure handling, may run off the calling context.
            var response = await ProgramStatusManager.SyncronizeStatusAsync().ConfigureAwait(false);
            
            // A cancelled token discards the sync result, so neither the update nor the failure
            // handling runs.
            if (token.IsCancellationRequested)
                return;
            
            if (response == NetworkStatus.Success)
            {
                UpdateWeekDetails();
            }
            else
            {
                await this.DefaultHandlingOnFailedResponse(response);
            }
        }

        private bool _isRefreshing;

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { SetProperty(ref _isRefreshing, value); }
        }

        public virtual async Task OpenTask(BaseTaskListItemViewModel task)
        {
            var token = TokensController.GetCToken(nameof(TaskManager.OpenTaskAsync));
            
            await TaskManager.OpenTaskAsync(task, this, token);
            // Set only after the awaited open call has returned.
            SelectedTask = task;
        }
        
        private void ProgramStatusManager_OnStatusDetailsChangedEvent(object sender, EventArgs e)
        {
            // Reloads the details whenever the status manager raises its change event.
            StatusDetails = ProgramStatusManager.GetStatusDetails();
        }
        
        public override void OnFinished()
        {
            // ProgramStatusManager must already be set here, which Initialize does.
            ProgramStatusManager.OnStatusDetailsChangedEvent -= ProgramStatusManager_OnStatusDetailsChangedEvent;
            
            foreach (var item in Tasks)
                item.OnFinished();
            
            base.OnFinished();
        }

        public XColor DividerColor => AppRes.ColorGuide.Gray10;

        public class WeekDetailsNavigationParameter : ProgramsNavigationParameter
        {
            public Guid SessionGroupId { get; set; }
            public string Theme { get; set; }
            public string Title { get; set; }

            /// <summary>
            /// A parameterless constructor marked for Json.NET, so the parameter can be rebuilt
            /// from serialized navigation data.
            /// </summary>
            [JsonConstructor]
            public WeekDetailsNavigationParameter()
            {
            }

            /// <summary>
            /// The program and status ids go to the base parameter; this class stores only the
            /// session group id, theme and title.
            /// </summary>
            public WeekDetailsNavigationParameter(Guid programId, Guid userProgramStatusId, Guid sessionGroupId, string theme, string title) : base(programId, userProgramStatusId)
            {
                SessionGroupId = sessionGroupId;
                Theme = theme;
                Title = title;
            }
        }
    }
}
