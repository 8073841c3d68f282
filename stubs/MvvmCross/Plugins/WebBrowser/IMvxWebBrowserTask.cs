// Stands in for MvvmCross.Plugins.WebBrowser.IMvxWebBrowserTask: asks the platform to open a web page.
namespace MvvmCross.Plugins.WebBrowser
{
    public interface IMvxWebBrowserTask
    {
        void ShowWebPage(string url);
    }
}
