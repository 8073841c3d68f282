// Stands in for Android.Support.V4.Hardware.Fingerprint.FingerprintManagerCompat: the host has no
// fingerprint sensor.
using Android.Content;
using Android.OS;

namespace Android.Support.V4.Hardware.Fingerprint
{
    public sealed class FingerprintManagerCompat : Java.Lang.Object
    {
        public static FingerprintManagerCompat From(Context context) => new FingerprintManagerCompat();

        public bool IsHardwareDetected => false;
        public bool HasEnrolledFingerprints => false;
        /// <summary>
        /// The error is posted through Handler.Main whatever handler is passed, whereas the support
        /// library delivers callbacks through the given handler.
        /// </summary>
        public void Authenticate(CryptoObject crypto, int flags, CancellationSignal cancel, AuthenticationCallback callback, Handler handler) =>
            Handler.Main.Post(() => callback.OnAuthenticationError(1, new Java.Lang.String("Fingerprint hardware not available")));

        public sealed class CryptoObject : Java.Lang.Object
        {
            public CryptoObject(Javax.Crypto.Cipher cipher) { Cipher = cipher; }
            public Javax.Crypto.Cipher Cipher { get; }
        }

        public sealed class AuthenticationResult : Java.Lang.Object
        {
            public CryptoObject CryptoObject { get; }
        }

        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationError(int errMsgId, Java.Lang.ICharSequence errString) { }
            public virtual void OnAuthenticationHelp(int helpMsgId, Java.Lang.ICharSequence helpString) { }
            public virtual void OnAuthenticationFailed() { }
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) { }
        }
    }
}
