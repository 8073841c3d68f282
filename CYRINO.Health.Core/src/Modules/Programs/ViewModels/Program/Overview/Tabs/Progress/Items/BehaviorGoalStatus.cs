/*
 * Three outcome values for a behavior goal, with None as the default value.
 */
namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items
{
    public enum BehaviorGoalStatus
    {
        None,
        Failed,
        Completed
    }
}
