/*
 * Abstracts opening an email draft; every argument except the recipient is optional.
 */
namespace CYRINO.Health.Core.Interfaces
{
    public interface IComposeEmailTask
    {
        void ComposeEmail(string to, string cc = null, string subject = null, string body = null, bool isHtml = false, string dialogTitle = null);
    }
}
