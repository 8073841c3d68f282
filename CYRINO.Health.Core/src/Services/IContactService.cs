using System.Threading.Tasks;

namespace CYRINO.Health.Core.Services
{
    /// <summary>
    /// Declares phone calls, made directly or after a dialog, and email sending. phone defaults to
    /// null in both call methods.
    /// </summary>
    public interface IContactService
    {
        void MakeCall(string phone = null);
 
        Task MakeCallWithDialogAsync(string phone = null);

        Task SendEmailAsync(string to, string subject);
    }
}
