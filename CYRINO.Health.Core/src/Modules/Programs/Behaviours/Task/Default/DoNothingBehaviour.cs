/*
 * Open has an empty body, so tasks given this behaviour do nothing when opened.
 */
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default
{
    public class DoNothingBehaviour : ITaskOpenBehaviour
    {
        public void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
        }
    }
}
