/*
 * A fragment exposes a settable drawer-enabled flag and a message-count update.
 */
namespace CYRINO.Health.Droid.Views.Main.Abstractions
{
    public interface IDrawerNavigationFragment
    {
        bool IsDrawerEnabled { get; set; }

        void TryUpdateMessageCount();
    }
}
