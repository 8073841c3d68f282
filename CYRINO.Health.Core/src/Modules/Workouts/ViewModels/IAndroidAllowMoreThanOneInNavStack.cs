namespace CYRINO.Health.Core.Modules.Workouts.ViewModels
{
    /// <summary>
    /// Marks a screen that may stand more than once in the Android navigation stack.
    /// </summary>
    public interface IAndroidAllowMoreThanOneInNavStack
    {
    }
}
