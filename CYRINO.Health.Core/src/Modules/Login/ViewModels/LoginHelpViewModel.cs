/*
 * Backs the login help screen. Two commands open fixed account-recovery web pages through
 * IWebOpener, and two reach support by phone or email through IContactService. Each command logs
 * an analytics action under this screen's title before acting, and every property read builds a
 * new command instance. The label texts are fixed literals.
 */
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using System.Windows.Input;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;

namespace CYRINO.Health.Core.Modules.Login.ViewModels
{
    public class LoginHelpViewModel : AlbevanViewModel, ILoginHelpViewModel
    {
        private readonly IContactService _contactService;
        private readonly IWebOpener _webOpener;

        public XStyle ButtonStyle { get; } = AppRes.StyleGuide.SecondaryButtonStyle;
        public XStyle TextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.RobotoSlab_Light,
            Size = 21,
            LetterSpacing = 0.25f,
            LineHeight = 17
        };

        /// <summary>
        /// LoginHelp is an expression-bodied literal, so it can be read here before any other
        /// setup; both titles take its value.
        /// </summary>
        public LoginHelpViewModel(IContactService contactService, IWebOpener webOpener)
        {
            _contactService = contactService;
            _webOpener = webOpener;
            AnalyticsTitle = LoginHelp;
            DisplayTitle = LoginHelp;
        }

        /// <summary>
        /// Each read returns a new AlbevanCommand, which runs its action synchronously.
        /// </summary>
        public ICommand ForgotUserNameCommand
        {
            get
            {
                // Only the two web-page commands pass CanExecuteCommand(); the phone and email
                // commands are built without it.
                return new AlbevanCommand(() =>
                   {
                       AnalyticsEx.TrackAction("Forgot Username", AnalyticsTitle);
                        // The recovery page address is fixed here rather than taken from
                        // AppSettings.
                        _webOpener.OpenWebPage(@"https://my.fitco.example/account/forgot-username.app.html");
                   }, this.CanExecuteCommand());
            }
        }

        public ICommand ForgotPasswordCommand
        {
            get
            {
                return new AlbevanCommand(() =>
                {
                    AnalyticsEx.TrackAction("Forgot Password", AnalyticsTitle);
                    _webOpener.OpenWebPage(@"https://my.fitco.example/account/forgot-password.app.html");
                }, this.CanExecuteCommand());
            }
        }

        public ICommand CallCommand
        {
            get
            {
                return new AlbevanAsyncCommand(async () =>
                    {
                        AnalyticsEx.TrackAction("Button: Phone", AnalyticsTitle);
                        // Both platforms dial the same default coach number from AppRes.Strings.
                        var defaultPhoneNumber = AppRes.Strings.DefaultCoachPhoneNumber;
                        // iOS dials at once through the synchronous MakeCall, while other
                        // platforms await MakeCallWithDialogAsync.
                        if (AppRes.Platform == PlatformType.iOS)
                        {
                            _contactService.MakeCall(defaultPhoneNumber);
                        }
                        else
                        {
                            await _contactService.MakeCallWithDialogAsync(defaultPhoneNumber);
                        }
                    });
            }
        }

        public ICommand EmailCommand
        {
            get
            {
                return new AlbevanAsyncCommand(async () =>
                    {
                        AnalyticsEx.TrackAction("Button: Email", AnalyticsTitle);
                        // Recipient and subject are literals; the command's task ends when
                        // SendEmailAsync completes.
                        await _contactService.SendEmailAsync("support@fitco-health.example", "Login Help");
                    });
            }
        }

        public string ForgotUsername => "Forgot Username";
        
        public string ForgotPassword => "Forgot Password";
        
        public string LoginHelp => "Login Help";
        
        public string ContactLifeTime => "Contact Fitco Health";
        
        public string RecoverText => "Or, recover login info here:";
    }
}
