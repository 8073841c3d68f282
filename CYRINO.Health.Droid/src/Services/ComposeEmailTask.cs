/*
 * Adapts the MvvmCross email plugin to the app's own email interface and passes every argument
 * through unchanged. By default there is no cc, subject or body, the body is plain text and the
 * dialog title is empty.
 */
namespace CYRINO.Health.Droid.Services
{
    using CYRINO.Health.Core.Interfaces;
    using MvvmCross.Plugins.Email;

    public class ComposeEmailTask : IComposeEmailTask
    {
        private readonly IMvxComposeEmailTask _composeEmailTask;

        public ComposeEmailTask(IMvxComposeEmailTask composeEmailTask)
        {
            _composeEmailTask = composeEmailTask;
        }

        public void ComposeEmail(
            string to,
            string cc = "",
            string subject = "",
            string body = "",
            bool isHtml = false,
            string dialogTitle = ""
        )
        {
            _composeEmailTask.ComposeEmail(to, cc, subject, body, isHtml, dialogTitle);
        }
    }
}
