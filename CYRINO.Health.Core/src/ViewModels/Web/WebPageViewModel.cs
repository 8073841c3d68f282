/*
 * Web page screen whose URL, title and loading message come from the navigation parameters and
 * then from a resolver type. For most resolver types the URL is rebuilt from format strings using
 * IDs of the current member. SetUp runs during Initialize and, for every known resolver type, ends
 * by copying the final title into the analytics and display titles. An unknown resolver type
 * throws. Pop closes the screen through the navigation service.
 */
using System;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;
using static CYRINO.Health.Core.Resources.AppRes;
using CYRINO.Health.Core.Services.Membership;

namespace CYRINO.Health.Core.ViewModels.Web
{
    public class WebPageViewModel : BaseWebViewModel<WebPageViewModel.Parameters>
    {
        /// <summary>
        /// Navigation parameters; ResolverType is not set by the constructor, so it holds the
        /// enum's default unless assigned.
        /// </summary>
        public class Parameters : BaseWebViewModelParameters
        {
            public WebAppResolverType ResolverType { get; set; }

            public Parameters(string url, string title) : base(url, title)
            {
            }
        }

        /// <summary>
        /// Read from the membership service on every access, so each use sees the member current at
        /// that moment.
        /// </summary>
        private IMember Member => MembershipService.CurrentMember; 

        /// <summary>
        /// Generic fallback; several resolver cases below replace it with their own message.
        /// </summary>
        public override string LoadingMessage { get; set; } = $"The page is loading. One moment please!";

        /// <summary>
        /// SetUp runs as soon as base.Initialize returns its task, not after that task completes;
        /// the base task is then returned unchanged.
        /// </summary>
        public override Task Initialize()
        {
            var task = base.Initialize();
            SetUp();
            return task;
        }

        public void Pop()
        {
            NavigationService.Close(this);
        }

        /// <summary>
        /// Url and Title are first copied from the parameters, so any case that does not replace
        /// them keeps the caller's values. Every case jumps to the Login group, which copies the
        /// final Title into AnalyticsTitle and DisplayTitle.
        /// </summary>
        private void SetUp()
        {
            Url = Parameter.Url;
            Title = Parameter.Title;

            switch (Parameter.ResolverType)
            {
                case WebAppResolverType.AccountAccess:
                    Url = string.Format(ExternalWebAppViewModelResources.AccountLink, Member.LocalState.SsoId);
                    LoadingMessage = $"Pulling up your account. One moment!";
                    goto case WebAppResolverType.Login;
                case WebAppResolverType.LtBucks:
                    Url = string.Format(ExternalWebAppViewModelResources.LTBucksLink, Member.LocalState.SsoId);
                    Title = ExternalWebAppViewModelResources.LtBucksTitle;
                    LoadingMessage = AppRes.Strings.LtBucksLoadingMessage;
                    // Besides the URL, this case sets a script for the web view to inject,
                    // formatted with the member's favorite club ID.
                    InjectedInWebViewScript = string.Format(ExternalWebAppViewModelResources.ChangeClubLink, Member.FavoriteClubId);
                    goto case WebAppResolverType.Login;
                case WebAppResolverType.HealthStore:
                    Url = string.Format(ExternalWebAppViewModelResources.HealthStoreLink, Member.LocalState.SsoId, Member.PartyId);
                    Title = ExternalWebAppViewModelResources.HealthStoreTitle;
                    LoadingMessage = $"Hang on while we put all the items on their digital shelves. You'll be shopping soon!";
                    goto case WebAppResolverType.Login;
                case WebAppResolverType.HealthArticles:
                    Url = ExternalWebAppViewModelResources.ExperienceLifeLink;
                    Title = ExternalWebAppViewModelResources.ExperienceLifeTitle;
                    LoadingMessage = $"There are A LOT of articles here. Hang on while we load them all!";
                    goto case WebAppResolverType.Login;
                case WebAppResolverType.MemberAdvantage:
                    Url = string.Format(ExternalWebAppViewModelResources.MemberAdvantageLink, Member.LocalState.SsoId, Member.LocalState?.UserName);
                    Title = ExternalWebAppViewModelResources.MemberAdvantageTitle;
                    LoadingMessage = $"Hang on while we put all the items on their digital shelves. You'll be shopping soon!";
                    goto case WebAppResolverType.Login;
                case WebAppResolverType.LtBucksInfo:
                    Url =  string.Format(ExternalWebAppViewModelResources.LtBucksInfoLink, Member.LocalState.SsoId);
                    Title = ExternalWebAppViewModelResources.HealthStoreTitle;
                    goto case WebAppResolverType.Login;
                    
                case WebAppResolverType.CreateB2BAccount:
                    Url = AppSettings.CreateB2BAccountURL;
                    Title = ExternalWebAppViewModelResources.CreateAccountTitle;
                    goto case WebAppResolverType.Login;
                // GetExternalWebUrl reads the Url just copied from the parameters, so its
                // placeholders are filled in with the member's IDs.
                case WebAppResolverType.ExternalLink:
                    Url = GetExternalWebUrl();
                    goto case WebAppResolverType.Login;
                case WebAppResolverType.ShopCallsStore:
                    Url = string.Format(AppSettings.ShopCallsUrl , Member.LocalState.SsoId, Member.LocalState.PartyId);
                    goto case WebAppResolverType.Login;
                case WebAppResolverType.MemberAdvantageBucks:
                    Url = string.Format(ExternalWebAppViewModelResources.MemberAdvantageBucksLink, Member.LocalState.SsoId);
                    Title = ExternalWebAppViewModelResources.MemberAdvantageTitle;
                    goto case WebAppResolverType.Login;
                // Only the title changes; the URL stays as passed in the parameters. ClubNews
                // below works the same way.
                case WebAppResolverType.CourtReservations:
                    Title = $"{ExternalWebAppViewModelResources.CourtReservationsTitle}";
                    goto case WebAppResolverType.Login;
                case WebAppResolverType.ResetPassword:
                    Url = ExternalWebAppViewModelResources.ResetPasswordLink;
                    goto case WebAppResolverType.Login;
                case WebAppResolverType.ClubVisits:
                    Url = string.Format(AppSettings.ClubVisitsUrl, Member.LocalState.SsoId);
                    Title = AppRes.Strings.ClubVisits;
                    goto case WebAppResolverType.Login;
                case WebAppResolverType.GuestPolicy:
                    Url = AppSettings.GuestPolicyUrl;
                    Title = AppRes.Strings.GuestPolicy;
                    goto case WebAppResolverType.Login;
                case WebAppResolverType.BuyMoreDayPasses:
                    Url = string.Format(AppSettings.DayPassesBuyMoreUrl, Member.LocalState.SsoId, Member.LocalState.PartyId);
                    Title = AppRes.Strings.PurchaseDayPasses;
                    goto case WebAppResolverType.Login;
                case WebAppResolverType.DayPasses:
                    Title = AppRes.Strings.DayPasses;
                    Url = string.Format(AppSettings.DayPassesHistoryUrl, Member.LocalState.SsoId);
                    goto case WebAppResolverType.Login;
                case WebAppResolverType.ClubNews:
                    Title = AppRes.Strings.ClubNews;
                    goto case WebAppResolverType.Login;
                case WebAppResolverType.Feedback:
                    Url = GetFeedbackUrl();
                    Title = $"Feedback";
                    LoadingMessage = $"We’d love your feedback. Please hold while the page loads.";
                    goto case WebAppResolverType.Login;
                // Shared ending for all cases: the title decided above becomes both the analytics
                // and the display title.
                case WebAppResolverType.Login:
                case WebAppResolverType.HealthScore:
                case WebAppResolverType.HealthProfile:
                case WebAppResolverType.Summary:
                    AnalyticsTitle = Title;
                    DisplayTitle = Title;
                    break;

                default:
                    // Any resolver type not listed above, including a newly added one, fails here.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Fills member IDs into a URL that carries format placeholders, matched
        /// case-insensitively. The longer patterns are tested first, because "ssoid={0}" is also a
        /// substring of the two-placeholder forms. For example "...?ssoid={0}&amp;partyid={1}" gets
        /// the SSO ID and party ID. A URL with no known pattern is returned unchanged, and an empty
        /// URL gives an empty string.
        /// </summary>
        private string GetExternalWebUrl()
        {
            if (Url.IsEmpty())
            {
                return string.Empty;
            }

            var url = Url;

            if (Url.ToLower().Contains("ssoid={0}&user={1}"))
            {
                url=string.Format(Url,Member.LocalState.SsoId,Member.LocalState?.UserName);
            }
            else if (Url.ToLower().Contains("ssoid={0}&partyid={1}"))
            {
                url=string.Format(Url,Member.LocalState.SsoId,Member.PartyId);
            }
            else if (Url.ToLower().Contains("ssoid={0}"))
            {
                url=string.Format(Url,Member.LocalState.SsoId);
            }
            else if (Url.ToLower().Contains("sso={0}"))
            {
                url=string.Format(Url,Member.LocalState.SsoId);
            }
            return url;
        }

        /// <summary>
        /// Builds the feedback form URL with query values for membership ID, app name and version,
        /// OS and B2B status. The OS name is empty on platforms other than iOS and Android.
        /// </summary>
        private string GetFeedbackUrl()
        {
            var os = "";
            switch (AppRes.Platform)
            {
                case PlatformType.iOS:
                    os = "iOS";
                    break;
                case PlatformType.Android:
                    os = "Android";
                    break;
            }

            var version = AppRes.Version;

            // "%20" is an encoded space between the OS name and version, and the boolean B2B flag
            // formats as "True" or "False".
            return AppSettings.FormStackUrl
                   + $"/?webexperiencetransaction&mid={Member.MembershipId}"
                   + $"&appname={AppSettings.AppName}"
                   + $"&appver={AppSettings.AppVersion}"
                   + $"&src=Scheduling&osver={os}"
                   + $"%20{version}"
                   + $"&isb2b={Member.IsB2BMember}";
        }
    }
}
