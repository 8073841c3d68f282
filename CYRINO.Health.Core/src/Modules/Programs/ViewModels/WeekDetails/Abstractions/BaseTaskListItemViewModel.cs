/*
 * Base view model for a task row in a week's list, holding the content's type, name, URI, source
 * model and open behaviour, plus styles for its title, name and description text. The constructor
 * that takes a model copies its fields from an ISessionContentModel; the parameterless one leaves
 * them for derived classes or callers to set. Title, TaskName and TaskDescription raise change
 * notifications, and the visibility flags are computed from them each time they are read.
 * OnOpenTask is an empty hook for derived rows to override.
 */
using System.Linq.Expressions;
using CYRINO.ProgramService.Dto;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions
{
    public abstract class BaseTaskListItemViewModel : BaseListItemElementViewModel
    {
        public ContentType ContentType { get; set; }
        public string ContentName { get; set; }
        public string ContentUri { get; set; }
        public ISessionContentModel Model { get; set; }
        public ITaskOpenBehaviour OpenBehaviour { get; set; }


        public virtual bool ImageVisible { get; } = true;


        public virtual XStyle TaskTitleStyle { get; } = new XStyle()
        {
            Font = FontType.System_Regular,
            Size = 12f,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green,
        };
        
        public virtual XStyle TaskNameStyle { get; } = new XStyle()
        {
            Font = FontType.System_Regular,
            Size = 17f,
            LineHeight = 21f,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
        };

        public virtual XStyle TaskDescriptionStyle { get; } = new XStyle()
        {
            Font = FontType.System_Regular,
            Size = 12f,
            LineHeight = 18f,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5
        };

        protected BaseTaskListItemViewModel()
        {
        }

        /// <summary>
        /// Copies from the model: TaskName and ContentName both take ContentName, and
        /// TaskDescription takes ContentDescription. The model must not be null, because its
        /// members are read at once.
        /// </summary>
        protected BaseTaskListItemViewModel(ISessionContentModel model)
        {
            Title = model.Title;
            ContentType = model.ContentType;
            TaskName = model.ContentName;
            ContentUri = model.ContentUri;
            ContentName = model.ContentName;
            TaskDescription = model.ContentDescription;
            Model = model;
        }

        private string _title = string.Empty;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private bool _isDailyTaskCompleted;
        public virtual bool IsDailyTaskCompleted
        {
            get { return _isDailyTaskCompleted; }
            set
            {
                // Besides its own notification, a change also raises one for IsEnabled, so
                // bindings re-read IsEnabled and an override of it that reads completion is
                // refreshed in the view.
                SetProperty(ref _isDailyTaskCompleted, value);
                RaisePropertyChanged(() => IsEnabled);
            }
        }


        private string _iconUrl;
        private string _taskName;
        private string _taskDescription;

        /// <summary>
        /// True when Title is neither null nor empty, so a row stays untitled while Title keeps its
        /// empty default.
        /// </summary>
        public bool IsTitleVisible => !string.IsNullOrEmpty(Title);

        public string TaskName
        {
            get { return _taskName; }
            set { SetProperty(ref _taskName, value); }
        }

        public bool IsDescriptionVisible => !string.IsNullOrEmpty(TaskDescription);

        public string TaskDescription
        {
            get { return _taskDescription; }
            set { SetProperty(ref _taskDescription, value); }
        }

        /// <summary>
        /// Does nothing in the base class; it receives the program status manager for derived rows
        /// to use.
        /// </summary>
        public virtual void OnOpenTask(IProgramStatusDataManager statusManager)
        {
        }
    }
}
