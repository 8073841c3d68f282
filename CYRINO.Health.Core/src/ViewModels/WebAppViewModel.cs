/*
 * A parameter-driven web page view model that records an analytics action each time Initialize
 * runs and shows its own loading message.
 */
namespace CYRINO.Health.Core.ViewModels
{
    using CYRINO.Health.Core.Extensions;
    using CYRINO.Health.Core.ViewModels.Web;

    public class WebAppViewModel : BaseWebViewModel<BaseWebViewModelParameters>
    {
        public WebAppViewModel()
        {
        }

        public override System.Threading.Tasks.Task Initialize()
        {
            // The base runs first, so DisplayTitle and AnalyticsTitle are already copied from the
            // parameter. For example, a title "Help" and URL "u" give "Open Web URL Content Help
            // with url u".
            var result = base.Initialize();
            AnalyticsEx.TrackAction(string.Format("Open Web URL Content {0} with url {1}", DisplayTitle, Parameter.Url), AnalyticsTitle);
            return result;
        }

        public override string LoadingMessage { get; set; } = "The page is loading. One moment please!";
    }
}
