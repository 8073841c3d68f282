namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection
{
    /// <summary>
    /// The goals section shown on the home screen.
    /// </summary>
    public interface IGoalSectionViewModel
    {
    }
}
