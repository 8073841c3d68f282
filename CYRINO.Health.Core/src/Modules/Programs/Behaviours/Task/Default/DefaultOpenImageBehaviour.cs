/*
 * Handles an image task by writing a "Not implemented" warning to the log. It does not read or
 * change the task or the parent.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default
{
    public class DefaultOpenImageBehaviour:ITaskOpenBehaviour
    {
        public virtual void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            Logger.Warn("Not implemented", LogLevel.Error);
        }
    }
}
