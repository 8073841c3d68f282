using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Services
{
    /// <summary>
    /// Keeps a stored password out of plain text: AES with a fresh IV per value, the IV written in
    /// front of the cipher text, all as Base64.
    /// </summary>
    public class EncryptionService : IEncryption
    {
        private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes(typeof(EncryptionService).FullName));

        public string PasswordEncrypt(string inText)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(inText), aes.IV);
                return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
            }
        }

        public string PasswordDecrypt(string cryptTxt)
        {
            var data = Convert.FromBase64String(cryptTxt);
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                var blockSize = aes.BlockSize / 8;
                return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(blockSize), data.AsSpan(0, blockSize)));
            }
        }
    }
}
