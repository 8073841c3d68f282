namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.LandingItems
{
    /// <summary>
    /// The coaching item of the home landing list, replaced in place when the coaching state
    /// changes.
    /// </summary>
    public interface ICoachingItemViewModel : IHomeLandingPageItem
    {
    }
}
