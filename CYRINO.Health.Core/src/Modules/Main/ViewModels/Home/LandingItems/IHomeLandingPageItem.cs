namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.LandingItems
{
    /// <summary>
    /// An item of the home landing list.
    /// </summary>
    public interface IHomeLandingPageItem
    {
    }
}
