namespace CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler.Abstractions
{
    /// <summary>
    /// An item of a scheduler day page: a time slot or the bubble hint.
    /// </summary>
    public interface ISchedulerTimeSlotItem
    {
    }
}
