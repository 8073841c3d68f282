/*
 * Abstracts logout, with an optional password-changed flag and username, and recording and
 * checking legal consent.
 */
namespace CYRINO.Health.Core.Modules.Login.Services
{
    public interface ILoginDataManager
    {
        void LogOut(bool passwordChanged = false, string username = "");

        void LegalConsentApproved();
        bool IsLegalConsentApproved();
    }
}
