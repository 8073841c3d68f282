namespace CYRINO.Health.Core.Modules.Video.ViewModels.Interfaces
{
    /// <summary>
    /// The video list as opened from other modules.
    /// </summary>
    public interface IVideoListExternalModule
    {
    }
}
