/*
 * Opens web pages from a WebAppResolverType or a raw URL, optionally with a bottom bar.
 * OpenSimpleWebPage takes a title instead.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Services.Membership;

namespace CYRINO.Health.Core.ViewModels.Interfaces
{
    public interface IWebOpener
    {
        void OpenWebPage(WebAppResolverType webAppResolverType, bool isBottomBarEnabled = false);
        void OpenWebPage(string url, bool isBottomBarEnabled = false);
        void OpenSimpleWebPage(string url, string title);
    }
}
