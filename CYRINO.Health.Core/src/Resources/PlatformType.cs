namespace CYRINO.Health.Core.Resources
{
    /// <summary>
    /// Identifies the platform. Unknown is the zero value, so it is the default.
    /// </summary>
    public enum PlatformType
    {
        Unknown,
        iOS,
        Android
    }
}
