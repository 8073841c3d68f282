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
        Debug
    }
}
