/*
 * Opens the task's content URI in a simple web page titled with the content name, through a web
 * opener resolved from MvvmCross. If none is registered, the call does nothing.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default
{
    public class DefaultOpenWebUrlBehaviour : ITaskOpenBehaviour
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
