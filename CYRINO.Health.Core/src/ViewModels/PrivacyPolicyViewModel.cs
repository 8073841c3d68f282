/*
 * A web page view model for the privacy policy that sets a fixed address and title in Initialize
 * instead of reading a navigation parameter.
 */
namespace CYRINO.Health.Core.ViewModels
{
    using System.Threading.Tasks;

    public class PrivacyPolicyViewModel : BaseWebViewModel
    {
        public override string LoadingMessage { get; set; } = "Don’t worry, this page isn’t private. It’s just loading!";
        public PrivacyPolicyViewModel()
        {

        }

        public override Task Initialize()
        {
            Url = "https://portal.example/policy/privacy-policy.app.html";
            Title = "Privacy Policy";
            // Copied after Title is set, so the analytics and display titles match it.
            AnalyticsTitle = Title;
            DisplayTitle = Title;
            return Task.FromResult(true);
        }
    }
}
