/*
 * Represents one stored notification row in the notification center and acts on a tap by opening
 * the screen or web page the message points to. Each instance copies its data from a DBMessage
 * once and holds its parent NotificationCenterViewModel only weakly, so row checks reach the
 * parent through OnCheckedChanged only while the parent is alive. Redirect branches on
 * MessageRedirectType: internal targets open a screen under a blocking loader whose
 * CancellationTokenSource is stored on the parent so the parent's CancelRedirect can stop it.
 * External targets are either well-formed absolute URLs or known keywords mapped to web app types,
 * and OpenWebApp re-authorizes the member first when the target needs sign-on and the session has
 * expired.
 */
namespace CYRINO.Health.Core.Modules.Login.ViewModels.NotificationCenter
{
    using MvvmCross.Platform;
    using Models;
    using CYRINO.Health.Core.Extensions;
    using CYRINO.Health.Core.ViewModels;
    using CYRINO.Health.Core.ViewModels.Extensions.Openers;
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Modules.Login.Services;
    using Modules.Login.Services.Entities.Db;
    using Modules.Login.ViewModels.NotificationCenter;
    using CYRINO.Health.Core.ViewModels.Interfaces;
    using System.Globalization;
    using CYRINO.Mobile.Util;
    using Resources;
    using CYRINO.Health.Core.Services.Membership;
    using Enums;

    public class NotificationMessageViewModel : AlbevanViewModel
    {
        /// <summary>
        /// Resolved from the Mvx container, not injected; it supplies the current member for
        /// Redirect and for re-authorization in OpenWebApp.
        /// </summary>
        private readonly ILoginService _loginService;

        /// <summary>Gets the title style.</summary>
        /// <value>The title style.</value>
        public XStyle TitleStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 17,
            LetterSpacing = 0,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4
        };

        /// <summary>Gets the message style.</summary>
        /// <value>The message style.</value>
        public XStyle MessageStyle { get; } = new XStyle(AppRes.Platform == PlatformType.Android ? DefaultBodyMessageTextStyle : DefaultBodyMessageTextStyleIOS);

        /// <summary>Gets the time stamp style.</summary>
        /// <value>The time stamp style.</value>
        public XStyle TimeStampStyle { get; } = new XStyle(AppRes.Platform == PlatformType.Android ? DefaultBodyMessageTextStyle : DateStyleIOS);

        /// <summary>Gets the message background style.</summary>
        /// <value>The message background style.</value>
        public XStyle MessageBackgroundStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.Gray10
        };

        /// <summary>Gets the title style for iOS.</summary>
        /// <value>The title style for iOS.</value>
        public XStyle TitleStyleIOS { get; } = new XStyle
        {
            Font = FontType.System_Bold,
            Size = 14,
            LineHeight = 21,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4
        };

        /// <summary>
        /// The weak reference to NotificationCenterViewModel
        /// </summary>
        private readonly WeakReference<NotificationCenterViewModel> _parent;

        /// <summary>
        /// Android uses this one style for both MessageStyle and TimeStampStyle; on iOS the body
        /// uses the variant below without a line height, and the timestamp uses the smaller
        /// DateStyleIOS.
        /// </summary>
        private static XStyle DefaultBodyMessageTextStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 14,
            LineHeight = 21,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Focused = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5
        };

        private static XStyle DefaultBodyMessageTextStyleIOS { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 14,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Focused = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5
        };

        private static XStyle DateStyleIOS { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12,
            LineHeight = 21,
            LetterSpacing = 0,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Focused = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationMessageViewModel"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="message">The message.</param>
        public NotificationMessageViewModel(NotificationCenterViewModel parent, DBMessage message)
        {
            // Resolved per row, so the container must already be set up when the parent builds
            // rows in ReadMessages.
            _loginService = Mvx.Resolve<ILoginService>();
            // Held weakly so rows do not keep their parent alive.
            _parent = new WeakReference<NotificationCenterViewModel>(parent);
            // Values are read once here; later edits to the DBMessage do not reach this row.
            MessageId = message.MessageId;
            Title = message.Title;
            Message = message.Message;
            Date = message.Date;
            DestinationPath = message.DestinationPath;
            MessageRedirectType = message.MessageRedirectType;
        }

        public NotificationCenterViewModel Parent
        {
            get
            {
                NotificationCenterViewModel parent = null;
                // TryGetTarget leaves parent null when the target has been collected, so this
                // property can return null.
                _parent.TryGetTarget(out parent);
                return parent;
            }
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // There is no equality check, so every set notifies and asks the parent to
                // recompute its title and delete button. This is why the parent's
                // SetEditMode(false) sets its title and delete button after clearing the rows:
                // each cleared row calls OnCheckedChanged, which would otherwise leave the select
                // title showing.
                _isChecked = value;
                RaisePropertyChanged(() => IsChecked);
                if (_parent.TryGetTarget(out NotificationCenterViewModel parent))
                {
                    parent.OnCheckedChanged();
                }
            }
        }

        private bool _isCheckboxVisible;
        public bool IsCheckboxVisible
        {
            get => _isCheckboxVisible;
            set
            {
                _isCheckboxVisible = value;
                RaisePropertyChanged(() => IsCheckboxVisible);
            }
        }

        public string Title { get; set; }

        public string Message { get; set; }

        public DateTime Date { get; set; }
        public int MessageId { get; set; }

        public string DestinationPath { get; set; }

        public MessageRedirectType MessageRedirectType { get; set; }

        public string Timestamp
        {
            get
            {
                // Today's messages show only the time and all others show a month and day.
                // PlatformValue chooses by platform between the culture-formatted text with its
                // trailing space and the invariant text, where "h:mm tt" gives a time such as 3:05
                // PM and "M" gives the full month name and day.
                if (Date.IsSameLocalDate(DateTime.Now))
                {
                    if (Date.Day - System.DateTime.Now.Day == 0)
                    {
                        return AppRes.PlatformValue($"{Date:t} ", Date.ToString("h:mm tt", CultureInfo.InvariantCulture));
                    }
                }
                
                // Reached whenever either day check fails.
                return AppRes.PlatformValue($"{Date:MM/dd/yy} ", Date.ToString("M", CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Runs from the parent's ClickCommand without being awaited, after the message is marked
        /// viewed. The member is read up front but only the External branch uses it; any other
        /// MessageRedirectType does nothing after the analytics call.
        /// </summary>
        public async Task Redirect()
        {
            var user = _loginService.CurrentMember;
            AnalyticsEx.TrackState("Notification views", "Click throughs on individual notifications", $"Click on individual notification {DestinationPath}");
            switch (MessageRedirectType)
            {
                case MessageRedirectType.Internal:
                    // While the loader shows, the parent's OnBackPressed runs CancelRedirect,
                    // which cancels the source stored below and hides the loader.
                    Parent.ShowBlockingLoader = true;
                    // A fresh source is stored on the parent so CancelRedirect can reach it; the
                    // using block disposes it when the open finishes, and it is then set to null,
                    // which CancelRedirect's null-conditional call skips.
                    using (Parent.CancellationSource = new CancellationTokenSource())
                    {
                        var cancellationToken = Parent.CancellationSource.Token;
                        // A failed open shows the error dialog only when the user has not
                        // cancelled, so a cancelled open is not reported as an error.
                        if (!await this.OpenScreen(DestinationPath, cancellationToken))
                        {
                            if (!cancellationToken.IsCancellationRequested)
                            {
                                await AlertDialogService.ShowOkDialog(ErrorGettingDataDialog.Title,
                                    ErrorGettingDataDialog.Message, ErrorGettingDataDialog.PositiveText);
                            }
                        }
                        // On a normal finish the loader is hidden here; after a cancel,
                        // CancelRedirect has already hidden it.
                        if (!cancellationToken.IsCancellationRequested)
                        {
                            Parent.CancellationSource?.Cancel();
                            Parent.ShowBlockingLoader = false;
                        }
                    }
                    Parent.CancellationSource = null;
                    break;
                case MessageRedirectType.External:
                    // Without a connection nothing happens; OpenWebApp checks the connection again
                    // before opening.
                    if (await this.CheckConnection() == NetworkStatus.Success)
                    {
                        // A well-formed absolute URL, including SSO placeholder templates, opens
                        // as ExternalLink; otherwise DestinationPath is treated as a keyword.
                        if (IsValidRedirectUrl(DestinationPath))
                        {
                            await OpenWebApp(WebAppResolverType.ExternalLink, user.IsB2BMember, DestinationPath);
                        }
                        else
                        {
                            switch (DestinationPath)
                            {
                                // LTBucks opens the info page for B2B members and the LtBucks page
                                // for everyone else; the when guards make the two cases exclusive.
                                case "LTBucks" when user.IsB2BMember:
                                    await OpenWebApp(WebAppResolverType.LtBucksInfo, user.IsB2BMember);
                                    break;
                                case "LTBucks" when !user.IsB2BMember:
                                    await OpenWebApp(WebAppResolverType.LtBucks, user.IsB2BMember);
                                    break;
                                case "Account":
                                    await OpenWebApp(WebAppResolverType.AccountAccess, user.IsB2BMember);
                                    break;
                                case "MemberAdvantage":
                                    "Go to App: Member Advantage".TrackAction(AnalyticsTitle);
                                    await OpenWebApp(WebAppResolverType.MemberAdvantage, user.IsB2BMember);
                                    break;
                                case "Store":
                                    await OpenWebApp(WebAppResolverType.HealthStore, user.IsB2BMember);
                                    break;
                                case "Experience Life":
                                    await OpenWebApp(WebAppResolverType.HealthArticles, user.IsB2BMember);
                                    break;
                                default:
                                    // Unknown keywords are only logged, and nothing opens.
                                    Logger.Warn($"External redirect is not recognized DestinationPath: {DestinationPath}");
                                    break;
                            }
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Validates the redirect URL.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns><c>true</c> if the URL is a valid absolute URL; otherwise, <c>false</c>.</returns>
        private bool IsValidRedirectUrl(string url)
        {
            // Stays false if anything throws, such as a null url or a template that needs more
            // format arguments than it is given.
            var isValid = false;
            try
            {
                // Placeholders are filled with 0 so only the URL's shape is checked.
                // Two-placeholder patterns come first because such a URL also contains ssoid={0},
                // and formatting it with one argument would throw and wrongly return false. For
                // example, a URL with ssoId={0}&user={1} matches here case-insensitively and is
                // checked as ssoId=0&user=0.
                if (url.ToLower().Contains("ssoid={0}&user={1}"))
                {
                    isValid = Uri.IsWellFormedUriString(string.Format(url, 0, 0), UriKind.Absolute);
                }
                else if (url.ToLower().Contains("ssoid={0}&partyid={1}"))
                {
                    isValid = Uri.IsWellFormedUriString(string.Format(url, 0, 0), UriKind.Absolute);
                }
                else if (url.ToLower().Contains("ssoid={0}"))
                {
                    isValid = Uri.IsWellFormedUriString(string.Format(url, 0), UriKind.Absolute);
                }
                else if (url.ToLower().Contains("sso={0}"))
                {
                    isValid = Uri.IsWellFormedUriString(string.Format(url, 0), UriKind.Absolute);
                }
                else
                {
                    // A URL with no recognized pattern is checked unformatted.
                    isValid = Uri.IsWellFormedUriString(url, UriKind.Absolute);
                }
            }
            catch
            {
            }
            return isValid;
        }

        /// <summary>
        /// Opens the web application.
        /// </summary>
        /// <param name="webAppResolverType">Type of the web application resolver.</param>
        /// <param name="isB2B">if set to <c>true</c> the member is a B2B member.</param>
        /// <param name="url">The URL.</param>
        private async Task OpenWebApp(WebAppResolverType webAppResolverType, bool isB2B, string url = null)
        {
            if (await this.CheckConnection() == NetworkStatus.Success)
            {
                // Marks targets that need a current sign-on session. Only LtBucks for non-B2B
                // members, AccountAccess, and ExternalLink URLs containing ssoid={0} or sso={0}
                // set it to true.
                var autoComplete = false;
                switch (webAppResolverType)
                {
                    case WebAppResolverType.LtBucks:
                        autoComplete = !isB2B;
                        break;
                    case WebAppResolverType.HealthStore:
                    case WebAppResolverType.MemberAdvantage:
                        autoComplete = false;
                        break;
                    case WebAppResolverType.AccountAccess:
                        autoComplete = true;
                        break;
                    case WebAppResolverType.ExternalLink:
                        // An ExternalLink without a URL is logged and returns before anything
                        // opens.
                        if (!string.IsNullOrEmpty(url))
                        {
                            if (url.ToLower().Contains("ssoid={0}") || url.ToLower().Contains("sso={0}"))
                            {
                                autoComplete = true;
                            }
                        }
                        else
                        {
                            Logger.Error("Url is required to open External Link");
                            return;
                        }
                        break;
                    default:
                        autoComplete = false;
                        break;
                }

                // Re-authorizes only when the target needs sign-on and DateTimeHelper finds the
                // session start past the SSO expiry. The call is awaited, so the page opens only
                // after it finishes.
                if (autoComplete && DateTimeHelper.IsPassedSsoExpirationTime(_loginService.CurrentMember.LocalState.SessionStartDate))
                {
                    await _loginService.AuthorizeAsync(_loginService.CurrentMember.PartyId);
                }

                var webOpener = Mvx.Resolve<IWebOpener>();

                // Keyword targets pass no url and open by resolver type; ExternalLink opens the
                // stored URL string as it is, without filling its placeholders.
                if (string.IsNullOrWhiteSpace(url))
                {
                    webOpener.OpenWebPage(webAppResolverType);
                }
                else
                {
                    webOpener.OpenWebPage(url);
                }
            }
        }
    }
}
