/*
 * Encrypts short strings with an RSA key pair kept in the Android Keystore under one alias, and
 * supplies a decrypting cipher wrapped for fingerprint authentication. Both paths run Prepare,
 * which loads the keystore, creates a fresh cipher, and generates the key pair if the alias is
 * missing. InitCipher then binds the cipher to the public key for encryption or to the private key
 * for decryption. The keystore, generator and cipher sit in static fields that each call replaces.
 * Caught exceptions are printed and yield null or false; a permanently invalidated key is deleted.
 */
using Android.Security.Keystore;
using Android.Support.Annotation;
using Android.Support.V4.Hardware.Fingerprint;
using Android.Util;
using Java.IO;
using Java.Security;
using Java.Security.Cert;
using Java.Security.Spec;
using Javax.Crypto;
using Javax.Crypto.Spec;
using Encoding = System.Text.Encoding;

namespace CYRINO.Health.Droid.Infrastructure.Utilities
{
    /// <summary>
    /// KeyGenParameterSpec and KeyPermanentlyInvalidatedException used here need API 23.
    /// </summary>
    [RequiresApi(Api = 23)]
    public static class CryptoUtils
    {
        private const string Tag = nameof(CryptoUtils);
        private const string KeyAlias = "key_for_pin";
        private const string SecuredKeyStore = "AndroidKeyStore";

        /// <summary>
        /// RSA with ECB mode works on a single block, so each Encode input must fit in one RSA
        /// block after OAEP padding.
        /// </summary>
        private static readonly string CipherTransformation = string.Format("{0}/{1}/OAEPWithSHA-256AndMGF1Padding",
                                                                            KeyProperties.KeyAlgorithmRsa,
                                                                            KeyProperties.BlockModeEcb);

        private static KeyStore _keyStore;
        private static KeyPairGenerator _keyPairGenerator;
        private static Cipher _cipher;

        public static string Encode(string input)
        {
            try
            {
                // Encryption needs only the public key, so it works without the user
                // authentication the private key requires.
                if (Prepare() && InitCipher(CipherMode.EncryptMode))
                {
                    // ASCII turns every non-ASCII character into '?', so only ASCII input decodes
                    // back to the same text.
                    var inputInBytes = Encoding.ASCII.GetBytes(input);
                    var bytes = _cipher.DoFinal(inputInBytes);
                    // NoWrap gives a single-line string, and Decode must use the same flag.
                    return Base64.EncodeToString(bytes, Base64Flags.NoWrap);
                }
            }
            catch (IllegalBlockSizeException ex)
            {
                ex.PrintStackTrace();
            }
            catch (BadPaddingException ex)
            {
                ex.PrintStackTrace();
            }

            return null;
        }

        /// <summary>
        /// Expects a cipher already initialised in DecryptMode, such as the one wrapped by
        /// GetCryptoObject. Because the key requires user authentication, that cipher works only
        /// after authentication succeeds.
        /// </summary>
        public static string Decode(string encodedString, Cipher cipher)
        {
            try
            {
                var inputInBytes = Base64.Decode(encodedString, Base64Flags.NoWrap);
                var encodedBytes = cipher.DoFinal(inputInBytes);
                return Encoding.ASCII.GetString(encodedBytes);
            }
            catch (IllegalBlockSizeException ex)
            {
                ex.PrintStackTrace();
            }
            catch (BadPaddingException ex)
            {
                ex.PrintStackTrace();
            }

            return null;
        }

        private static bool Prepare()
        {
            // Short-circuits, so a failed step skips the rest; the first two steps replace the
            // shared keystore and cipher fields.
            return LoadKeyStore()
                   && PrepareCipher()
                   && PrepareKey();
        }

        private static bool LoadKeyStore()
        {
            try
            {
                _keyStore = KeyStore.GetInstance(SecuredKeyStore);
                // The AndroidKeyStore provider is opened with Load(null), with no stream or
                // password.
                _keyStore.Load(null);

                return true;
            }
            catch (KeyStoreException ex)
            {
                ex.PrintStackTrace();
            }
            catch (IOException ex)
            {
                ex.PrintStackTrace();
            }
            catch (NoSuchAlgorithmException ex)
            {
                ex.PrintStackTrace();
            }
            catch (CertificateException ex)
            {
                ex.PrintStackTrace();
            }

            return false;
        }

        private static bool PrepareCipher()
        {
            try
            {
                _cipher = Cipher.GetInstance(CipherTransformation);

                return true;
            }
            catch (NoSuchAlgorithmException ex)
            {
                ex.PrintStackTrace();
            }
            catch (NoSuchPaddingException ex)
            {
                ex.PrintStackTrace();
            }

            return false;
        }

        private static bool PrepareKey()
        {
            try
            {
                // An existing key is reused; a new pair is generated only when the alias is
                // missing.
                return _keyStore.ContainsAlias(KeyAlias) || GenerateNewKey();
            }
            catch (KeyStoreException ex)
            {
                ex.PrintStackTrace();
            }

            return false;
        }

        private static bool GenerateNewKey()
        {
            if (PrepareKeyPairGenerator())
            {
                try
                {
                    // The SHA-256/SHA-512 digests and OAEP padding must be authorised here or the
                    // cipher transformation cannot use the key. Requiring user authentication
                    // means each use of the private key must be approved, for example through the
                    // fingerprint CryptoObject.
                    var builder = new KeyGenParameterSpec.Builder(KeyAlias, KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt);
                    builder.SetDigests("SHA-256", "SHA-512")
                           .SetEncryptionPaddings(KeyProperties.EncryptionPaddingRsaOaep)
                           .SetUserAuthenticationRequired(true);

                    var spec = builder.Build();

                    _keyPairGenerator.Initialize(spec);
                    // The AndroidKeyStore generator stores the new pair under KeyAlias itself, so
                    // the returned pair is not kept.
                    _keyPairGenerator.GenerateKeyPair();

                    return true;
                }
                catch (InvalidAlgorithmParameterException ex)
                {
                    ex.PrintStackTrace();
                }
            }

            return false;
        }

        private static bool PrepareKeyPairGenerator()
        {
            try
            {
                _keyPairGenerator = KeyPairGenerator.GetInstance(KeyProperties.KeyAlgorithmRsa, SecuredKeyStore);

                return true;
            }
            catch (NoSuchAlgorithmException ex)
            {
                ex.PrintStackTrace();
            }
            catch (NoSuchProviderException ex)
            {
                ex.PrintStackTrace();
            }

            return false;
        }

        private static bool InitCipher(CipherMode mode)
        {
            try
            {
                _keyStore.Load(null);

                switch (mode)
                {
                    case CipherMode.EncryptMode:
                        InitEncodeCipher(mode);
                        break;

                    case CipherMode.DecryptMode:
                        InitDecodeCipher(mode);
                        break;

                    // Modes other than encrypt and decrypt are rejected.
                    default:
                        return false;
                }

                return true;
            }
            catch (KeyPermanentlyInvalidatedException)
            {
                // This exception occurs, for example, after new fingerprints are enrolled or the
                // secure lock screen is removed. Deleting the key still makes this call return
                // false, and the next Prepare generates a fresh pair. Data encrypted with the old
                // key can no longer be decrypted.
                DeleteInvalidKey();
            }
            catch (KeyStoreException ex)
            {
                ex.PrintStackTrace();
            }
            catch (CertificateException ex)
            {
                ex.PrintStackTrace();
            }
            catch (UnrecoverableKeyException ex)
            {
                ex.PrintStackTrace();
            }
            catch (IOException ex)
            {
                ex.PrintStackTrace();
            }
            catch (NoSuchAlgorithmException ex)
            {
                ex.PrintStackTrace();
            }
            catch (InvalidKeyException ex)
            {
                ex.PrintStackTrace();
            }
            catch (InvalidKeySpecException ex)
            {
                ex.PrintStackTrace();
            }
            catch (InvalidAlgorithmParameterException ex)
            {
                ex.PrintStackTrace();
            }

            return false;
        }

        private static void InitDecodeCipher(CipherMode cipherMode)
        {
            // Returns the private key; AndroidKeyStore entries take no password.
            var encodeKey = _keyStore.GetKey(KeyAlias, null);
            _cipher.Init(cipherMode, encodeKey);
        }

        private static void InitEncodeCipher(CipherMode cipherMode)
        {
            var publicKey = _keyStore.GetCertificate(KeyAlias).PublicKey;

            // The public key is rebuilt from its X.509 encoding, so encryption runs on an ordinary
            // software key outside the keystore.
            var encodeKey = KeyFactory.GetInstance(publicKey.Algorithm)
                                      .GeneratePublic(new X509EncodedKeySpec(publicKey.GetEncoded()));

            // The main OAEP digest is SHA-256, matching the transformation name, while MGF1 uses
            // SHA-1. InitDecodeCipher passes no parameter spec, so it relies on the provider's
            // defaults for these.
            var spec = new OAEPParameterSpec("SHA-256",
                                             "MGF1",
                                             MGF1ParameterSpec.Sha1,
                                             PSource.PSpecified.Default);

            _cipher.Init(cipherMode, encodeKey, spec);
        }

        public static void DeleteInvalidKey()
        {
            // The keystore is reloaded first, so this works even before any Prepare call.
            if (LoadKeyStore())
            {
                try
                {
                    _keyStore.DeleteEntry(KeyAlias);
                }
                catch (KeyStoreException ex)
                {
                    ex.PrintStackTrace();
                }
            }
        }

        public static FingerprintManagerCompat.CryptoObject GetCryptoObject()
        {
            if (Prepare() && InitCipher(CipherMode.DecryptMode))
            {
                // Each Prepare creates a new cipher, so this CryptoObject keeps its own instance
                // even after later calls replace the static field.
                return new FingerprintManagerCompat.CryptoObject(_cipher);
            }

            return null;
        }
    }
}
