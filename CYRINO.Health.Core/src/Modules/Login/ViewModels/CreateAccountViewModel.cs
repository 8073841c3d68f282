/*
 * Lets a user pick an account-creation route; the only command here is the company-provided one,
 * RegisterB2BCommand. On Android it opens the B2B signup URL in an in-app web view, on other
 * platforms the injected IWebOpener opens it, and in both cases the command waits half a second
 * before completing.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Resources;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;

namespace CYRINO.Health.Core.Modules.Login.ViewModels
{
    public class CreateAccountViewModel : AlbevanViewModel
    {
        #region Fields

        /// <summary>
        /// Supplied by the constructor and used only on non-Android platforms.
        /// </summary>
        private readonly IWebOpener _webOpener;

        #endregion

        #region Constructors

        public CreateAccountViewModel(IWebOpener webOpener)
        {
            _webOpener = webOpener;
            AnalyticsTitle = "Create Account";
            DisplayTitle = AppRes.Strings.CreateAccountTitle;
        }

        #endregion

        #region Properties

        public XColor ScreenBackgroundColor { get; } = AppRes.ColorGuide.Gray12;
        public XColor CreateItemBackgroundColor { get; } = AppRes.ColorGuide.White;

        /// <summary>
        /// The embedded \n splits each hint over two lines.
        /// </summary>
        public string AccessMemberHint { get; } = "I am a Fitco member\nand need to create an account.";
        public string B2BHint { get; } = "My company is giving\nme Fitco Health.";
        public string CreateAccountButtonTitle { get; } = "Select";
        
        public XStyle CreateButtonStyle { get; } = AppRes.StyleGuide.SecondaryButtonStyle;

        public XStyle HintStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5, Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 14,
            LetterSpacing = 0.2f
        };
        #endregion

        #region Commands

        /// <summary>
        /// Rebuilt on every read and given no can-execute argument, unlike the legal consent
        /// commands.
        /// </summary>
        public ICommand RegisterB2BCommand => new AlbevanAsyncCommand(async () =>
        {
            if (AppRes.Platform == PlatformType.Android)
            {
                // The title comes from the external web app resources, not from AppRes.Strings.
                var parameters = new BaseWebViewModelParameters(AppSettings.CreateB2BAccountURL, AppRes.ExternalWebAppViewModelResources.CreateAccountTitle);
                await NavigationService.Navigate<CreateAccountWebViewViewModel, BaseWebViewModelParameters>(parameters);
            }
            else
            {
                _webOpener.OpenWebPage(WebAppResolverType.CreateB2BAccount);
            }
            // Runs after either branch, so the command's task completes 500 ms after the
            // navigation or the page-open call returns.
            await Task.Delay(500);
        });
        
        #endregion
    }
}
