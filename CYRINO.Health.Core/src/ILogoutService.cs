/*
 * Contract exposing a single parameterless LogOut operation.
 */
namespace CYRINO.Health.Core
{
    public interface ILogoutService
    {
        void LogOut();
    }
}
