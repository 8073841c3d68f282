namespace CYRINO.Health.Core.ViewModels
{
    /// <summary>
    /// A screen that lists videos a member can open.
    /// </summary>
    public interface IVideoListViewModel
    {
    }
}
