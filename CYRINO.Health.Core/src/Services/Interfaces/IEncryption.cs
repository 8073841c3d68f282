/*
 * Two string transforms for passwords, one for each direction.
 */
namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface IEncryption
    {
        string PasswordEncrypt(string inText);
        string PasswordDecrypt(string cryptTxt);
    }
}
