/*
 * Web page view model with a title, a URL and a read-only script to inject.
 */
namespace CYRINO.Health.Core.ViewModels.Web
{
    public interface IWebViewModel
    {
        string Title { get; set; }
        string Url { get; set; }
        string InjectedInWebViewScript { get; }
    }
}
