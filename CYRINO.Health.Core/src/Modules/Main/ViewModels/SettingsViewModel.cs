/*
 * Settings screen model: it exposes a set of fixed styles, colours and label texts for the view,
 * plus four commands. The commands open the QA settings, log out, and open the privacy policy and
 * the licence agreement. The QA command first makes sure goal sets are loaded, with a blocking
 * loader shown during the load. It stops with an alert if the load fails. Expanded picks which of
 * two styles LayoutStyle returns, so toggling it must refresh both properties. The
 * push-notification flag is read once, in the constructor.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using Newtonsoft.Json;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Commands.BlockingOtherExecutions;
using CYRINO.Health.Core.Modules.Goals.Services;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Settings;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Main.ViewModels
{
    public class SettingsViewModel : AlbevanViewModel<AlbevanViewModelParameter>
    {
        private readonly ISettingsService _settingsService;
        /// <summary>
        /// A snapshot taken at construction; a later change in ISettingsService does not update it.
        /// </summary>
        private readonly bool _pushNotificationsEnabled;
        private bool _expanded;

        #region Styles
        /// <summary>
        /// Each style is a virtual get-only property, created once per instance, so a subclass can
        /// override it. Here the normal, pressed and disabled backgrounds are all white, so
        /// pressing gives no background change.
        /// </summary>
        public virtual XStyle AgreementLabelStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            Text = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Size = 14
        };

        /// <summary>
        /// The pressed text colour is derived from Gray4 by CalculateClickableColor, not set
        /// directly.
        /// </summary>
        public virtual XStyle SettingsButtonLabelStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.Styles.CalculateClickableColor(AppRes.ColorGuide.Gray4),
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Light,
            Size = 15
        };

        public virtual XStyle SettingsVersionStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.Styles.CalculateClickableColor(AppRes.ColorGuide.Gray5),
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.RobotoSlab_Light,
            Size = 16
        };


        /// <summary>
        /// No background states are set here, only text colours, font, size and letter spacing.
        /// </summary>
        public virtual XStyle LabelStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4, 
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Size = 17,
            LetterSpacing = 0.2F,
        };
        public virtual XStyle VideoExpandedCategoryStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Gray7,
            Background_Pressed = AppRes.ColorGuide.Gray7,
            Background_Disabled = AppRes.ColorGuide.Gray7,
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Font = FontType.System_Regular,
            Size = 14
        };

        /// <summary>
        /// Only the background is set; it turns Gray7 when pressed. LayoutStyle returns this when
        /// Expanded is false.
        /// </summary>
        public virtual XStyle VideoFilterHeaderLayoutStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.Gray7,
            Background_Disabled = AppRes.ColorGuide.White,
        };

        /// <summary>
        /// AppVersionStyle and NumberAppVersionStyle differ only in size (17 versus 12) and letter
        /// spacing (-0.1 versus 0.2). Both use Gray10 as the pressed background.
        /// </summary>
        public virtual XStyle AppVersionStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,

            Background = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.Gray10,

            Font = FontType.System_Regular,
            Size = 17,
            LetterSpacing = -0.1F,
            LineHeight = 18,
        };

        public virtual XStyle NumberAppVersionStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,

            Background = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.Gray10,

            Font = FontType.System_Regular,
            Size = 12,
            LetterSpacing = 0.2F,
            LineHeight = 18,
        };

        /// <summary>
        /// No disabled background is set, unlike most styles here.
        /// </summary>
        public virtual XStyle LogoOutStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.BrandDanger,
            Text_Pressed = AppRes.ColorGuide.BrandDanger,
            Text_Disabled = AppRes.ColorGuide.BrandDanger,

            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.Gray10,

            Font = FontType.System_Regular,
            Size = 17,
            LetterSpacing = 0.2F,
        };

        /// <summary>
        /// The size comes from AppRes.PlatformValue with 12 and 13 as arguments.
        /// </summary>
        public virtual XStyle HeaderLabelStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.RobotoSlab_Regular,
            Size = AppRes.PlatformValue(12, 13)
        };

        public virtual XStyle WhiteLayoutStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
        };
        #endregion Styles

        #region Properties
        public bool Expanded
        {
            get { return _expanded; }
            // LayoutStyle is computed from Expanded, so both notifications must be raised. Without
            // the second, a bound view keeps the old style.
            set
            {
                _expanded = value;
                RaisePropertyChanged(() => Expanded);
                RaisePropertyChanged(() => LayoutStyle);
            }
        }

        public string AppVersion => AppSettings.AppVersion;
        #endregion Properties

        #region Commands
        /// <summary>
        /// Expression-bodied, so each read of this property builds a new command instance. The goal
        /// data is loaded only when IsDataLoaded is false. Otherwise it goes straight to
        /// navigation.
        /// </summary>
        public ICommand QASettingsCommand => new AlbevanAsyncCommand(async () =>
        {
            Logger.Debug($"QASettingsCommand called {DateTime.Now:HH:mm:ss}");

            var goalService = Mvx.Resolve<IGoalService>();

            //If the data hasn't been loaded yet, load it
            if ( !goalService.IsDataLoaded)
            {
                //NOTE: Intentionally not waiting here
                this.ShowBlockingLoaderWithMessage(true, "Loading Goal Sets...");

                // The loader is hidden only after this await finishes. If the call throws, the
                // hide call below is skipped.
                var wrapper = await goalService.LoadGoalSetsFromServerAsync();

                //NOTE: Intentionally not waiting here
                this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");

                // On a failed load, the user sees an alert and the method returns without
                // navigating.
                if (wrapper.Failed)
                {
                    await AlertDialogService.ShowOkDialog(null, "Load Failed", "Ok");
                    return;
                }
            }

            // ConfigureAwait(false) means nothing after this await relies on the calling context,
            // and nothing follows but the return.
            await NavigationService.Navigate<QASettingsMainPageViewModel>().ConfigureAwait(false);
            return;
        }, CanExecuteCommand());

        /// <summary>
        /// The login manager is resolved when the command runs, not when the view model is built.
        /// </summary>
        public ICommand ViewLogoutCommand => new SingleExecutionCommand(() =>
        {
            var loginDataManager = Mvx.Resolve<ILoginDataManager>();
            loginDataManager.LogOut();
        }, CanExecuteCommand());

        /// <summary>
        /// JsonIgnore keeps this command out of Newtonsoft.Json serialisation of the view model. It
        /// is applied to the privacy and licence commands only.
        /// </summary>
        [JsonIgnore]
        public ICommand ViewPrivacyPolicyCommand => new SingleExecutionCommand(() =>
        {
            NavigationService.Navigate<PrivacyPolicyViewModel>();
        }, CanExecuteCommand());

        [JsonIgnore]
        public ICommand ViewLicenceAgreementCommand => new SingleExecutionCommand(() =>
        {
            NavigationService.Navigate<LicenceAgreementViewModel>();
        }, CanExecuteCommand());
        #endregion Commands

        public SettingsViewModel(ISettingsService settingsService)
        {
            _settingsService = settingsService;

            AnalyticsTitle = "App Settings";
            DisplayTitle = AppRes.Strings.Settings;

            // A null IsPushNotificationsEnabled counts as disabled; only an explicit true gives
            // true.
            _pushNotificationsEnabled = settingsService.IsPushNotificationsEnabled.HasValue && settingsService.IsPushNotificationsEnabled.Value;
        }
        
        // Set view texts
        public string NotificationPreferences => "Notification Preferences";

        public string AppVersionText => "App Version";

        public string Title => AppRes.Strings.Settings;

        public virtual string ViewPrivacyPolicy => "Privacy Policy";

        public virtual string ViewLicenseAgreement => "License Agreement";

        public virtual XColor SwitchColor => AppRes.ColorGuide.Green;

        public virtual XColor BackgroundPageColor => AppRes.ColorGuide.GrayTabs;

        public virtual XColor BorderColor => AppRes.ColorGuide.Gray10;

        /// <summary>
        /// Expanded true gives the Gray7 background with white text; false gives the header style
        /// with a white background.
        /// </summary>
        public virtual XStyle LayoutStyle => Expanded ? VideoExpandedCategoryStyle : VideoFilterHeaderLayoutStyle;
    }
}
