/*
 * Callback pair passed to IGPSChecker.ShowLocationDialog for the settings and cancel choices.
 */
namespace CYRINO.Health.Core.Interfaces
{
    public interface IGpsSettingsListener
    {
        void GoToSettings();
        void CancelSettings();
    }
}
