namespace CYRINO.Health.Core.Modules.Video.ViewModels.Interfaces
{
    /// <summary>
    /// A screen that lists videos.
    /// </summary>
    public interface IListVideosViewModel
    {
    }
}
