/*
 * A web content view model that adds nothing to WebAppViewModel and behaves exactly like it.
 */
namespace CYRINO.Health.Core.ViewModels.Web
{
    public class WebPageFragmentViewModel : WebAppViewModel
    {
        public WebPageFragmentViewModel()
        {
        }
    }
}
