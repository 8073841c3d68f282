namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    /// <summary>
    /// Exposes a read-only IsGPSEnabled flag and a call that opens the location source settings.
    /// </summary>
    public interface ILocationService
    {
        #region Public Methods

        bool IsGPSEnabled { get; }

        void OpenLocationSourceSettings();

        #endregion Public Methods
    }
}
