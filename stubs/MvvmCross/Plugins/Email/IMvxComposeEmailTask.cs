// Stands in for MvvmCross.Plugins.Email.IMvxComposeEmailTask: asks the platform to open a new e-mail.
namespace MvvmCross.Plugins.Email
{
    public interface IMvxComposeEmailTask
    {
        void ComposeEmail(string to, string cc = null, string subject = null, string body = null, bool isHtml = false, string dialogTitle = null);
    }
}
