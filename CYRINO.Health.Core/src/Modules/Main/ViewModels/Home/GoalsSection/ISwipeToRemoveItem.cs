/*
 * List item that can remove itself when swiped, if dismissing is allowed.
 */
namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection
{
    public interface ISwipeToRemoveItem
    {
        void RemoveSelf();
        bool IsDismissAllowed { get; }
    }
}
