/*
 * Opens system settings screens, one for Wi-Fi and one for location.
 */
namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface IRunSettingsHelper
    {
        void RunWifiSettings();
        void RunLocationsSettings();
    }
}
