/*
 * Classifies fingerprint readiness through FingerprintManagerCompat and KeyguardManager.
 * GetSensorState checks conditions in a fixed order and returns the first that fails: sensor
 * hardware, then a secure lock screen, then enrolled fingerprints; if all pass it returns Ready.
 * IsSensorStateAt compares that result with one expected state.
 */
using Android.App;
using Android.Content;
using Android.Support.V4.Hardware.Fingerprint;

namespace CYRINO.Health.Droid.Infrastructure.Utilities
{
    public static class FingerprintUtils
    {
        public enum FingerprintSensorState
        {
            NotSupported,
            DeviceDoesntHaveBlocking,
            NoRegisteredFingerprints,
            Ready
        }

        public static bool CheckFingerprintCompatibility(Context context)
        {
            // FingerprintManagerCompat reports no hardware on devices below API 23.
            return FingerprintManagerCompat.From(context).IsHardwareDetected;
        }

        public static FingerprintSensorState GetSensorState(Context context)
        {
            if (!CheckFingerprintCompatibility(context))
            {
                return FingerprintSensorState.NotSupported;
            }

            var keyguardManager = (KeyguardManager) context.GetSystemService(Context.KeyguardService);
            // The lock screen is checked before enrolment, so a device lacking both reports
            // DeviceDoesntHaveBlocking.
            if (!keyguardManager.IsKeyguardSecure)
            {
                return FingerprintSensorState.DeviceDoesntHaveBlocking;
            }

            if (!FingerprintManagerCompat.From(context).HasEnrolledFingerprints)
            {
                return FingerprintSensorState.NoRegisteredFingerprints;
            }

            return FingerprintSensorState.Ready;
        }

        public static bool IsSensorStateAt(FingerprintSensorState state, Context context)
        {
            return GetSensorState(context) == state;
        }
    }
}
