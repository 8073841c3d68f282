namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails
{
    /// <summary>
    /// Marks the editable week details screen; nothing is called through it.
    /// </summary>
    public interface IWeekDetailsScreen
    {
    }
}
