namespace CYRINO.Health.Core.Interfaces
{
    /// <summary>
    /// Marks a screen that is the root of a bottom bar tab.
    /// </summary>
    public interface IRootItemViewModel
    {
    }
}
