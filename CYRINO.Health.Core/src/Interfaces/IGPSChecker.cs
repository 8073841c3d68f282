/*
 * Abstracts location-service checks: Status exposes a LocationServiceState, CheckStatus returns
 * one and takes optional authorize and cancel callbacks, and ShowLocationDialog can report through
 * a listener.
 */
using System;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Interfaces
{
    public interface IGPSChecker
    {
        void ShowLocationDialog(IGpsSettingsListener listener = null, bool cardioWorkout = false);
        LocationServiceState Status { get; }
        LocationServiceState CheckStatus(Action authorizeHandler = null, Action cancelHandler = null);
    }
}
