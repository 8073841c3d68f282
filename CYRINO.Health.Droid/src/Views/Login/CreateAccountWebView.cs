/*
 * Shows the account creation web page. OnWebPageSetup wires the web view to the view model's Url
 * through a WebPageManager and a WebPageChoreographer, with a client given an empty script to
 * inject. The client intercepts mailto links, splits them into an address and a subject, and
 * passes them to the resolved IContactService instead of loading them. Other links, and mailto
 * links when no service resolves, go to the base client.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Webkit;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Login.ViewModels;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.Views.Main.Web;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace CYRINO.Health.Droid.Views.Login
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.CybeTix.WebView")]
    [MvxViewFor(typeof(CreateAccountWebViewViewModel))]
    public class CreateAccountWebView : BaseWebPageView<CreateAccountWebViewViewModel>
    {
        protected override void OnWebPageSetup(WebView webView, View progress)
        {
            var webViewClient = new CreateAccountWebViewClient(progress, string.Empty);

            var webPageManager = new WebPageManager(webView, ViewModel.Url, webViewClient);
            WebPageChoreographer = new WebPageChoreographer(webPageManager);
        }

        private class CreateAccountWebViewClient : AlbevanWebViewClient
        {
            public CreateAccountWebViewClient(View progress, string injectingScript) :
                base(progress, injectingScript)
            { }

            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                try
                {
                    if (request.Url.Scheme == "mailto")
                    {
                        // The encoded part after "mailto:" is split on "?subject="; a trailing
                        // "?subject=Need%20help" yields the subject "Need%20help".
                        var maislArray = request.Url.EncodedSchemeSpecificPart.Split(new[] {"?subject="},
                            System.StringSplitOptions.None);

                        if (Mvx.TryResolve<IContactService>(out var contactService))
                        {
                            var email = maislArray[0];
                            // A mailto link without "?subject=" gives a one-element array. Reading
                            // this index then throws, the catch handles it, and the base client
                            // takes the link.
                            var subjToJavaEnc = maislArray[1];
                            // Only %20 is decoded, so "Need%20help" becomes "Need help" while
                            // other escapes remain.
                            var subject = subjToJavaEnc.Replace("%20", " ");
                            // The send task is not awaited. Returning true stops the web view from
                            // loading the mailto link itself.
                            contactService.SendEmailAsync(email, subject);
                            return true;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // Any failure while handling the link is reported here, and the link then
                    // falls through to the base client.
                    e.HandleException();
                }

                return base.ShouldOverrideUrlLoading(view, request);
            }

        }
    }
}
