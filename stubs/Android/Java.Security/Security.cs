// Stands in for Java.Security, Java.Security.Cert, Java.Security.Spec, Javax.Crypto, Javax.Crypto.Spec and
// Android.Security.Keystore: the host has no Android key store, so asking for one fails as on a device
// without it (KeyStoreException, NoSuchProviderException); the types are there for the code that would
// run with one.
using System;
using Java.Security.Spec;

namespace Java.Security
{
    public class GeneralSecurityException : Java.Lang.Exception
    {
        public GeneralSecurityException(string message) : base(message) { }
    }

    public class KeyStoreException : GeneralSecurityException { public KeyStoreException(string message) : base(message) { } }
    public class NoSuchAlgorithmException : GeneralSecurityException { public NoSuchAlgorithmException(string message) : base(message) { } }
    public class NoSuchProviderException : GeneralSecurityException { public NoSuchProviderException(string message) : base(message) { } }
    public class InvalidKeyException : GeneralSecurityException { public InvalidKeyException(string message) : base(message) { } }
    public class InvalidAlgorithmParameterException : GeneralSecurityException { public InvalidAlgorithmParameterException(string message) : base(message) { } }
    public class UnrecoverableKeyException : GeneralSecurityException { public UnrecoverableKeyException(string message) : base(message) { } }

    public interface IKey : Android.Runtime.IJavaObject
    {
        string Algorithm { get; }
        byte[] GetEncoded();
    }

    public interface IPublicKey : IKey
    {
    }

    public sealed class KeyStore : Java.Lang.Object
    {
        KeyStore() { }

        public static KeyStore GetInstance(string type) => throw new KeyStoreException(type + " not found");
        public void Load(Java.Lang.Object param) { }
        public bool ContainsAlias(string alias) => false;
        public IKey GetKey(string alias, char[] password) => null;
        public Cert.Certificate GetCertificate(string alias) => null;
        public void DeleteEntry(string alias) { }
    }

    public sealed class KeyPairGenerator : Java.Lang.Object
    {
        KeyPairGenerator() { }

        public static KeyPairGenerator GetInstance(string algorithm, string provider) => throw new NoSuchProviderException(provider);
        public void Initialize(IAlgorithmParameterSpec spec) { }
        public Java.Lang.Object GenerateKeyPair() => null;
    }

    public sealed class KeyFactory : Java.Lang.Object
    {
        KeyFactory() { }

        /// <summary>
        /// Throws for every algorithm, unlike Java, where RSA is always available.
        /// </summary>
        public static KeyFactory GetInstance(string algorithm) => throw new NoSuchAlgorithmException(algorithm);
        public IPublicKey GeneratePublic(IKeySpec keySpec) => null;
    }
}

namespace Java.Security.Cert
{
    public class CertificateException : GeneralSecurityException { public CertificateException(string message) : base(message) { } }

    public abstract class Certificate : Java.Lang.Object
    {
        public abstract IPublicKey PublicKey { get; }
    }
}

namespace Java.Security.Spec
{
    public interface IAlgorithmParameterSpec : Android.Runtime.IJavaObject { }
    public interface IKeySpec : Android.Runtime.IJavaObject { }

    public class InvalidKeySpecException : GeneralSecurityException { public InvalidKeySpecException(string message) : base(message) { } }

    public class X509EncodedKeySpec : Java.Lang.Object, IKeySpec
    {
        /// <summary>
        /// The encoded bytes are dropped, unlike Java, which keeps them in the spec.
        /// </summary>
        public X509EncodedKeySpec(byte[] encodedKey) { }
    }

    public class MGF1ParameterSpec : Java.Lang.Object, IAlgorithmParameterSpec
    {
        MGF1ParameterSpec() { }
        public static MGF1ParameterSpec Sha1 { get; } = new MGF1ParameterSpec();
    }
}

namespace Javax.Crypto
{
    public enum CipherMode { EncryptMode = 1, DecryptMode = 2 }

    public class NoSuchPaddingException : Java.Security.GeneralSecurityException { public NoSuchPaddingException(string message) : base(message) { } }
    public class IllegalBlockSizeException : Java.Security.GeneralSecurityException { public IllegalBlockSizeException(string message) : base(message) { } }
    public class BadPaddingException : Java.Security.GeneralSecurityException { public BadPaddingException(string message) : base(message) { } }

    // A cipher with no key store key behind it: it can be made but not used.
    public sealed class Cipher : Java.Lang.Object
    {
        Cipher() { }

        /// <summary>
        /// Returns a cipher for any transformation, unlike Java, which throws
        /// NoSuchAlgorithmException or NoSuchPaddingException for one it does not know.
        /// </summary>
        public static Cipher GetInstance(string transformation) => new Cipher();
        public void Init(CipherMode opmode, Java.Security.IKey key) => throw new Java.Security.InvalidKeyException("no key");
        public void Init(CipherMode opmode, Java.Security.IKey key, IAlgorithmParameterSpec spec) => throw new Java.Security.InvalidKeyException("no key");
        /// <summary>
        /// Java throws IllegalStateException for a cipher that was never initialized, but this stub
        /// throws IllegalBlockSizeException.
        /// </summary>
        public byte[] DoFinal(byte[] input) => throw new IllegalBlockSizeException("cipher not initialized");
    }
}

namespace Javax.Crypto.Spec
{
    public class OAEPParameterSpec : Java.Lang.Object, IAlgorithmParameterSpec
    {
        /// <summary>
        /// Every argument is ignored, unlike Java, which keeps them in the spec.
        /// </summary>
        public OAEPParameterSpec(string mdName, string mgfName, IAlgorithmParameterSpec mgfSpec, PSource pSrc) { }
    }

    public class PSource : Java.Lang.Object
    {
        public sealed class PSpecified : PSource
        {
            public static PSpecified Default { get; } = new PSpecified();
        }
    }
}

namespace Android.Security.Keystore
{
    [Flags]
    public enum KeyStorePurpose { Encrypt = 1, Decrypt = 2, Sign = 4, Verify = 8 }

    public static class KeyProperties
    {
        public const string KeyAlgorithmRsa = "RSA", BlockModeEcb = "ECB", EncryptionPaddingRsaOaep = "OAEPPadding";
    }

    public class KeyPermanentlyInvalidatedException : Java.Security.InvalidKeyException
    {
        public KeyPermanentlyInvalidatedException(string message) : base(message) { }
    }

    public sealed class KeyGenParameterSpec : Java.Lang.Object, IAlgorithmParameterSpec
    {
        public sealed class Builder : Java.Lang.Object
        {
            /// <summary>
            /// The alias, the purposes and every setting are ignored, and Build returns an empty
            /// spec, unlike Android, which builds one that holds them.
            /// </summary>
            public Builder(string keystoreAlias, KeyStorePurpose purposes) { }
            public Builder SetDigests(params string[] digests) => this;
            public Builder SetEncryptionPaddings(params string[] paddings) => this;
            public Builder SetUserAuthenticationRequired(bool required) => this;
            public KeyGenParameterSpec Build() => new KeyGenParameterSpec();
        }
    }
}
