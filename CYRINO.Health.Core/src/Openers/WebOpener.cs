using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Health.Core.ViewModels.Web;

namespace CYRINO.Health.Core.Openers
{
    /// <summary>
    /// Opens web pages in the app's own web screens: a full screen page, or with the bottom bar
    /// the page inside the root navigation.
    /// </summary>
    public class WebOpener : IWebOpener
    {
        private readonly IAlbevanNavigationService _navigationService;

        public WebOpener(IAlbevanNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// Only the full screen page resolves the address of a known destination, so this always
        /// opens there.
        /// </summary>
        public void OpenWebPage(WebAppResolverType webAppResolverType, bool isBottomBarEnabled = false)
        {
            _navigationService.Navigate<WebPageViewModel, WebPageViewModel.Parameters>(
                new WebPageViewModel.Parameters(null, null) { ResolverType = webAppResolverType });
        }

        public void OpenWebPage(string url, bool isBottomBarEnabled = false)
        {
            if (isBottomBarEnabled)
            {
                _navigationService.Navigate<WebPageFragmentViewModel, BaseWebViewModelParameters>(
                    new BaseWebViewModelParameters(url, null));
                return;
            }

            _navigationService.Navigate<WebPageViewModel, WebPageViewModel.Parameters>(
                new WebPageViewModel.Parameters(url, null) { ResolverType = WebAppResolverType.ExternalLink });
        }

        public void OpenSimpleWebPage(string url, string title)
        {
            _navigationService.Navigate<WebAppViewModel, BaseWebViewModelParameters>(
                new BaseWebViewModelParameters(url, title));
        }
    }
}
