/*
 * Opens the task's content URI as a simple web page titled with its content name, through a web
 * opener resolved from MvvmCross. Nothing happens when none is registered.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default
{
    public class DefaultOpenRecipeBehaviour : ITaskOpenBehaviour
    {
        public virtual void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            if (Mvx.TryResolve<IWebOpener>(out var webOpener))
            {
                webOpener.OpenSimpleWebPage(task.ContentUri, task.ContentName);
            }
        }
    }
}
