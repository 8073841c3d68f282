namespace CYRINO.Health.Core.Enums
{
    /// <summary>
    /// Build environment.
    /// </summary>
    public enum Configurations
    {
        Prod,
        Staging,
        QA,
        Debug,
        /// <summary>
        /// The name the settings and setup use for Debug.
        /// </summary>
        Dev = Debug
    }
}
