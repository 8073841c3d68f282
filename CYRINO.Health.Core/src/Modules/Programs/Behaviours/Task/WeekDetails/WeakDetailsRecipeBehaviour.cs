/*
 * Reuses the default recipe opening behaviour unchanged for week details tasks.
 */
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    public class WeakDetailsRecipeBehaviour : DefaultOpenRecipeBehaviour
    {
    }
}
