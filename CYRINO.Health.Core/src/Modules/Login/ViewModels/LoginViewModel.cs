/*
 * Drives the member login screen: it validates the entered credentials, calls the login service,
 * checks the returned member and then navigates to the home screen or reports an error. Login is
 * the entry point, reached through the cached LoginCommand. On a successful response it runs
 * MemberValidationPassed, which may first open the redirect interrupter and wait for its result,
 * and then FinishLogin. The IsError, ErrorMessage, NowLogin and DescriptionMessage properties hold
 * the screen state that the view binds to, and each handler writes them in a set order. Initialize
 * must run before UserName is set, because the UserName setter writes into Parameter.
 */
using System;
using System.Threading.Tasks;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Modules.Login.Models;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.Login.ViewModels.RedirectToFitnessViewModel;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using MvvmCross.Platform;
using CYRINO.Mobile.Util;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Login.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Login.ViewModels
{
    /// <summary>
    /// Screen model for member login, opened with Parameters that can pre-fill the username and ask
    /// for a password-changed notice.
    /// </summary>
    public class LoginViewModel : AlbevanViewModel<LoginViewModel.Parameters>
    {
        /// <summary>
        /// Navigation input for this screen; the UserName setter also writes back into it, so it
        /// stays in step with the field.
        /// </summary>
        public class Parameters : AlbevanViewModelParameter
        {
            /// <summary>
            /// When true, ScreenAppeared shows a one-time alert asking the user to enter the new
            /// password.
            /// </summary>
            public bool PasswordChanged { get; set; }
            public string UserName { get; set; }
        }

        #region TextFields
        /// <summary>
        /// Performs the login call and stores or clears the per-member activity flags used below.
        /// </summary>
        public ILoginService LoginService { get; }
        public string LoginText { get; } = "Log In";
        public string HelpLogging { get; } = "Need help logging in?";

        public string UsernameHint { get; } = "Username or Email or Member #";
        public string PasswordHint { get; } = "Password";
        public string Logo { get; } = "icon_login_logo";
        public string ErrorImage { get; } = "icon_input_error";
        public string CreateAccountButtonTitle { get; } = "Create Account";
        #endregion

        #region ViewStyles
        public XColor ScreenBackgroundColor { get; } = AppRes.ColorGuide.White;
        public XStyle ButtonStyle { get; } = AppRes.StyleGuide.LoadingButtonStyle;
        public XStyle CreateAccountButtonStyle { get; } = AppRes.StyleGuide.SecondaryButtonStyle;
        public XStyle LoginHeader { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.RobotoSlab_Light,
            Size = 20,
        };
        /// <summary>
        /// This style and InputTextErrorStyle differ in text colour only; InputTextStyle at the end
        /// of the class picks one of them from IsError.
        /// </summary>
        public XStyle InputTextNormalStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Text_Hint = AppRes.ColorGuide.Gray7,
            Text_Hint_Pressed = AppRes.ColorGuide.Gray7,
            Text_Hint_Disabled = AppRes.ColorGuide.Gray7,
            Font = FontType.System_Regular,
            Size = 17,
            LetterSpacing = -0.1f,
        };
        public XStyle InputTextErrorStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.BrandDanger,
            Text_Pressed = AppRes.ColorGuide.BrandDanger,
            Text_Disabled = AppRes.ColorGuide.BrandDanger,
            Text_Hint = AppRes.ColorGuide.Gray7,
            Text_Hint_Pressed = AppRes.ColorGuide.Gray7,
            Text_Hint_Disabled = AppRes.ColorGuide.Gray7,
            Font = FontType.System_Regular,
            Size = 17,
            LetterSpacing = -.1f,
        };
        public XStyle ErrorMessageStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.BrandDanger,
            Text_Pressed = AppRes.ColorGuide.BrandDanger,
            Text_Disabled = AppRes.ColorGuide.BrandDanger,
            Font = FontType.System_Regular,
            Size = 12,
            LineHeight = 18,
            LetterSpacing = .2f,
        };
        public XStyle HelpLinkStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Green,
            Font = FontType.System_Regular,
            Size = 14,
            LetterSpacing = .2f,
        };
        public XStyle DescriptionMessageStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 14,
            LetterSpacing = .2f,
            LineHeight = 21
        };
        public XColor TextInputUnderlineColor { get; } = AppRes.ColorGuide.Green;
        public XStyle LoadingButtonStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Green,
            Background_Disabled = AppRes.ColorGuide.Green,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Focused = AppRes.ColorGuide.GreenDark,
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Text_Focused = AppRes.ColorGuide.White,
            Font = FontType.System_Regular,
            Size = 16,
            LetterSpacing = 0.6f,
            BorderRadius = 3,
        };
        #endregion

        private readonly IWebOpener _webOpener;
        private readonly IApplicationManager _applicationManager;
        private readonly IMvxMessenger _messenger;

        /// <summary>
        /// Only stores the services and sets the titles; Parameter is not read here but in
        /// Initialize.
        /// </summary>
        public LoginViewModel(ILoginService loginService, IMvxMessenger messenger, IApplicationManager applicationManager, IWebOpener webOpener)
        {
            _applicationManager = applicationManager;
            _webOpener = webOpener;
            LoginService = loginService;
            AnalyticsTitle = "Member Log In";
            DisplayTitle = "Member Log In";

            _messenger = messenger;
        }

        /// <summary>
        /// Copies the navigation parameters into screen state before the base initialization runs.
        /// Assigning UserName also clears IsError and writes the same value back to Parameter.
        /// </summary>
        public override Task Initialize()
        {
            UserName = Parameter.UserName;
            _needShowPasswordChangedMessage = Parameter.PasswordChanged;
            return base.Initialize();
        }

        private ICommand _createAccountCommand;

        /// <summary>
        /// Built on first access and cached, so the view always binds to the same command instance.
        /// </summary>
        public ICommand CreateAccountCommand
        {
            get
            {
                return _createAccountCommand ?? (_createAccountCommand = new AlbevanAsyncCommand(async () =>
                {
                    await NavigationService.Navigate<CreateAccountViewModel>().ConfigureAwait(false);
                })); 
            }
        }

        private string _userName;
        private string _password;
        private bool _isError;
        private string _errorMessage;
        private bool _nowLogin;
        private string _descriptionMessage;
        private ICommand _loginHelpCommand;

        /// <summary>
        /// Progress text shown in DescriptionMessage while the login request is running.
        /// </summary>
        private const string LoginProcessMessage = "Login in process.";

        public ICommand LoginHelpCommand
        {
            get { return _loginHelpCommand ?? (_loginHelpCommand = new AlbevanAsyncCommand(async () =>
            {
                await NavigationService.Navigate<LoginHelpViewModel>().ConfigureAwait(false);
            })); }
        }

        private AlbevanAsyncCommand _loginCommand;

        /// <summary>
        /// Cached like the other commands; it wraps Login together with the can-execute check from
        /// CanExecuteCommand.
        /// </summary>
        public ICommand LoginCommand
        {
            get
            {
                return _loginCommand ?? (_loginCommand = new AlbevanAsyncCommand(
                    Login,
                    this.CanExecuteCommand()));
            }
        }

        /// <summary>
        /// Set from Parameters in Initialize and cleared once the password-changed alert has been
        /// dismissed.
        /// </summary>
        private bool _needShowPasswordChangedMessage;

        /// <summary>
        /// Returns true only for an active B2B member. Every other case sets ErrorMessage and
        /// IsError and returns false. Example: an active member with IsB2BMember false and
        /// IsAccessMember true passes the first two checks, sees the AccessWrongApp interrupter and
        /// is then rejected by the last check. An active dual member (B2B and Access) who has not
        /// yet seen the dialog sees DualWrongApp and then passes.
        /// </summary>
        protected async Task<bool> MemberValidationPassed(IMember member)
        {
            if (!member.IsActive)
            {
                ErrorMessage = "Oops! Looks like your account is not active.";
                IsError = true;
                return false;
            }

            // An Access or Package membership counts as access to the other app for the checks
            // below.
            var hasAlbevanAccess = member.IsAccessMember || member.IsPackageMember;

            // A member with neither B2B nor access status is rejected here, before any dialog can
            // open.
            if (!member.IsB2BMember && !hasAlbevanAccess)
            {
                ErrorMessage = AppRes.Strings.LoginErrorMessage;
                IsError = true;
                return false;
            }

            // Past this point the member is B2B or has access. The stored dialog-shown flag is
            // checked only for B2B members, so non-B2B access members reach the dialog on every
            // login attempt.
            if (!hasAlbevanAccess || (member.IsB2BMember && member.LocalState.ActivityStates.HasFlag(MemberActivityState.SupportNonBtbUsersStoppedDialogShown)))
            {
                // User already saw dialog or dual member or B2B member
            }
            else
            {
                // A member who has access but is not B2B gets the wrong-app text; a dual member
                // gets the softer dual variant, which also offers a Later button.
                var messageType = !member.IsB2BMember
                    ? MessageType.AccessWrongApp
                    : MessageType.DualWrongApp;

                // Waits for the interrupter to close; Success is true only when its positive
                // button was pressed.
                var result = await NavigationService.Navigate<RedirectToFitnessAppInterrupterViewModel, RedirectToFitnessViewModelParameters, BooleanInterrupterResult>(new RedirectToFitnessViewModelParameters(messageType));
                // The flag and timestamp are saved whichever button was chosen, so a dual member
                // does not see the dialog again.
                LoginService.SaveMemberActivityState(MemberActivityState.SupportNonBtbUsersStoppedDialogShown, member.PartyId);
                LoginService.SaveAppAwayLastShown(DateTime.UtcNow, member.PartyId);
                // The store is opened without awaiting, so validation goes on while the store page
                // opens.
                if (result.Success)
                {
                    TaskHelper.RunNotAwaited(OpenFintessAppOnStore());
                }
            }

            // Only B2B members may continue; a non-B2B access member is refused here even after
            // seeing the dialog.
            if (!member.IsB2BMember)
            {
                ErrorMessage = AppRes.Strings.LoginErrorMessage;
                IsError = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the store listing on the UI thread. Any exception is logged and swallowed, because
        /// this runs unawaited and nothing else would observe it.
        /// </summary>
        private async Task OpenFintessAppOnStore()
        {
            try
            {
                if (AppRes.Platform == PlatformType.Android)
                {
                    // On Android it waits 250 ms before opening the store.
                    await Task.Delay(250);
                }

                InvokeOnMainThread(_applicationManager.OpenFitnessAppOnStore);
            }
            catch
            {
                Logger.Error("Failed to open AppStore;");
            }
        }

        /// <summary>
        /// Completes a validated login: it records analytics, clears the credentials, resets one
        /// activity flag and navigates to the platform's main screen. It should be called only
        /// after MemberValidationPassed has returned true.
        /// </summary>
        public async Task FinishLogin(IMember member)
        {
            // Track Member Login
            AnalyticsEx.TrackState(AnalyticsCategory.Login.Display(), string.Empty, $"User {UserName} logged in");
            AnalyticsEx.TrackAction("Login Successful", AnalyticsTitle);

            // Going through the property setters also clears IsError and empties
            // Parameter.UserName.
            UserName = string.Empty;
            Password = string.Empty;

            // Clears CoachConsultationCompleted for this member's PartyId each time a login
            // succeeds.
            LoginService.RemoveMemberActivityStateFlag(MemberActivityState.CoachConsultationCompleted, member.PartyId);

            // Android goes to HomeViewModel; every other platform goes to the tab bar root.
            if (AppRes.Platform == PlatformType.Android)
            {
                await NavigationService.Navigate<HomeViewModel>();
            }
            else
            {
                await NavigationService.Navigate<TabBarViewModel>();
            }
        }

        /// <summary>
        /// Every edit hides the current error and is mirrored into Parameter.UserName, which throws
        /// if Parameter has not been set yet.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set
            {
                IsError = false;
                Parameter.UserName = value;
                SetProperty(ref _userName, value);
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                IsError = false;
                SetProperty(ref _password, value);
            }
        }


        /// <summary>
        /// Raises change notifications for both IsError and IsLoadingOrError on every assignment,
        /// even when the value is the same, because IsLoadingOrError is computed from it.
        /// </summary>
        public bool IsError
        {
            get { return _isError; }
            set
            {
                _isError = value;
                this.RaisePropertyChanged(() => IsError);
                this.RaisePropertyChanged(() => IsLoadingOrError);
                if (_isError)
                {
                    // Showing an error removes the in-progress text, so the two messages never
                    // appear together.
                    DescriptionMessage = null;
                }
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                SetProperty(ref _errorMessage, value);
            }
        }

        /// <summary>
        /// Also notifies IsLoadingOrError, because it is computed from this value and IsError.
        /// </summary>
        public bool NowLogin
        {
            get { return _nowLogin; }
            set
            {
                SetProperty(ref _nowLogin, value);
                this.RaisePropertyChanged(() => IsLoadingOrError);
            }
        }

        public string DescriptionMessage
        {
            get { return _descriptionMessage; }
            set
            {
                SetProperty(ref _descriptionMessage, value);
            }
        }

        /// <summary>
        /// True while a request is running or while an error is shown.
        /// </summary>
        public bool IsLoadingOrError => IsError || NowLogin;

        /// <summary>
        /// Resets the error state, rejects empty fields and calls the login service. It then maps
        /// each LoginStatus to either FinishLogin or an error message. NowLogin stays true for the
        /// whole attempt and is reset in the finally block on every exit path, including early
        /// returns and exceptions.
        /// </summary>
        private async Task Login()
        {
            IsError = false;
            ErrorMessage = string.Empty;

            // A null or empty username or password stops the attempt before any network call, and
            // NowLogin is never set.
            if (string.IsNullOrEmpty(_userName) || string.IsNullOrEmpty(_password))
            {
                ErrorMessage = "Please enter correct username & password.";
                IsError = true;
                return;
            }

            try
            {
                NowLogin = true;
                // Gets a cancellation token under the key "Login" and passes it to the service
                // call.
                var token = TokensController.GetCToken("Login");
                DescriptionMessage = LoginProcessMessage;

                var loginResult = await LoginService.LoginUserAsync(UserName, Password, token);

                // Cancelled sets no error and logs no analytics; every other status except Success
                // logs a failed login.
                switch (loginResult.Status)
                {
                    case LoginStatus.Success:
                        {
                            // A Success status is taken to mean the member response holds a
                            // result.
                            var member = loginResult.MemberResponse.Result;
                            if (!await MemberValidationPassed(member))
                            {
                                AnalyticsEx.TrackAction("Login Failed", AnalyticsTitle);
                                // A member that fails validation is discarded, so no session is
                                // left behind.
                                LoginService.DiscardMember();
                                return;
                            }

                            // The workout date update runs on the thread pool and is not awaited;
                            // the custom workout is cleared synchronously before navigation.
                            TaskHelper.RunNotAwaited(Task.Run(Mvx.Resolve<ICommonWorkoutDataManager>().UpdateDbDateOnline));
                            Mvx.Resolve<ICommonWorkoutDataManager>().ClrearCustomWorkout();

                            await FinishLogin(member);
                            break;
                        }

                    case LoginStatus.AuthorizationFailed:
                        {
                            AnalyticsEx.TrackAction("Login Failed", AnalyticsTitle);
                            OnAuthorizationFailed(loginResult);
                        }
                        break;

                    case LoginStatus.MembershipFetchingFailed:
                        {
                            AnalyticsEx.TrackAction("Login Failed", AnalyticsTitle);
                            OnMembershipFetchingFailed(loginResult);
                        }
                        break;

                    case LoginStatus.Cancelled:
                        break;

                    default:
                        {
                            AnalyticsEx.TrackAction("Login Failed", AnalyticsTitle);
                            ErrorMessage = "Unknown error";
                            IsError = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                AnalyticsEx.TrackException(ex);
                Logger.Error(ex.TraceMessage());

                ErrorMessage = "Login failed. Try again later.";
                IsError = true;
            }
            finally
            {
                // Runs on every exit path, which also clears the loading state on the early
                // returns above.
                NowLogin = false;
            }
        }

        /// <summary>
        /// Turns an authorization failure into a user message and sets IsError at the end. Login
        /// calls it only for AuthorizationFailed, so the guard below does not throw there.
        /// </summary>
        private void OnAuthorizationFailed(LoginResult loginResult)
        {
            if (loginResult.Status != LoginStatus.AuthorizationFailed)
            {
                throw new InvalidOperationException("LoginStatus is not AuthorizationFailed");
            }

            switch (loginResult.AuthorizationResult.AuthStatus)
            {
                // An authorization status of Success returns without setting IsError, so no error
                // is shown.
                case AuthorizationStatus.Success:
                    return;
                case AuthorizationStatus.InvalidCredentials:
                    ErrorMessage = AppRes.Strings.LoginErrorMessage;
                    AnalyticsEx.TrackAction("Login Failed: [Invalid Credentials]", "Member Log In");
                    break;
                // Shows the server's message and opens the reset-password web page at the same
                // time.
                case AuthorizationStatus.ChangePassword:
                    ErrorMessage = loginResult.AuthorizationResult.Message;
                    _webOpener.OpenWebPage(WebAppResolverType.ResetPassword);
                    break;
                // For unknown or unlisted statuses, the network status decides the message:
                // ServiceUnavailable, NotReachable or a generic text.
                case AuthorizationStatus.Unknown:
                default:
                    if (loginResult.AuthorizationResult.NetStatus == NetworkStatus.ServiceUnavailable)
                    {
                        ErrorMessage = "Services are not available. Please try to login later.";
                    }
                    else if (loginResult.AuthorizationResult.NetStatus == NetworkStatus.NotReachable)
                    {
                        ErrorMessage = "Network is not available.";
                    }
                    else
                    {
                        ErrorMessage = "Unknown error";
                    }
                    break;
            }

            // Reached by every case except Success, which returned earlier.
            IsError = true;
        }

        /// <summary>
        /// Maps the network status of a failed membership fetch to a message; a Success status
        /// returns without showing an error.
        /// </summary>
        private void OnMembershipFetchingFailed(LoginResult loginResult)
        {
            switch (loginResult.MemberResponse.Status)
            {
                case NetworkStatus.Success:
                    return;
                case NetworkStatus.NotReachable:
                    ErrorMessage = "Network is not available.";
                    break;
                default:
                    ErrorMessage = "Membership fetching failed. Please try login again";
                    break;
            }

            IsError = true;
        }

        /// <summary>
        /// Shows the password-changed alert at most once per instance. The flag is cleared only
        /// after the dialog has been dismissed.
        /// </summary>
        public override async void ScreenAppeared()
        {
            base.ScreenAppeared();
            if (_needShowPasswordChangedMessage)
            {
                await AlertDialogService.ShowOkDialog(null,"Your password was changed. Please re-enter your new password.", "Ok");
                _needShowPasswordChangedMessage = false;
            }
        }

        /// <summary>
        /// Chooses the input style from IsError.
        /// </summary>
        public XStyle InputTextStyle =>
            !IsError ? InputTextNormalStyle : InputTextErrorStyle;
    }
}
