// Run from the start: the first start, legal consent, logging in, and the next start.
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// Each test runs the app on a fresh data folder; index 0 of a run's result is the screen
    /// before any command, and index k is the screen after command k.
    /// </summary>
    [Collection("App")]
    public class StartTests
    {
        /// <summary>
        /// The command that types alex's user name, used where these tests log in step by step.
        /// </summary>
        private const string Alex = "set UserName alex";
        private readonly AppFixture _app;

        public StartTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public void FirstStartShowsTheStartScreen_NextStartRestoresTheMemberToHome()
        {
            // The folder is kept for a second run, so that run shows what the app restores from it
            // at launch.
            var folder = _app.NewDataFolder();
            var first = _app.Run(folder, "do GetStartedCommand", "do IAgreeCommand", Alex, "set Password Passw0rd!", "do LoginCommand");
            Assert.StartsWith("activity: StartScreenView  StartScreenViewModel", first[0]);
            Assert.Contains("ButtonName = \"Get Started\"", first[0]);
            Assert.Contains("fragment: HomeView  HomeViewModel", first[5]);

            // With no commands, next[0] is the launch screen: Home with the member's name rather
            // than the start screen.
            var next = _app.Run(folder);
            Assert.Contains("fragment: HomeView  HomeViewModel", next[0]);
            Assert.Contains("DisplayName=\"Alex\"", next[0]);
        }

        [Fact]
        public void LegalConsentAcceptedLeadsToLogin()
        {
            var screens = _app.Run(_app.NewDataFolder(), "do GetStartedCommand", "do ViewLicenceAgreementCommand", "back",
                "do ViewPrivacyPolicyCommand", "back", "do IAgreeCommand");
            // Going back from the licence returns to the consent screen at index 3, and I Agree,
            // the sixth command, opens the login.
            Assert.Contains("activity: AcquireLegalConsentView  AcquireLegalConsentViewModel", screens[1]);
            Assert.Contains("activity: LicenceAgreementView  LicenceAgreementViewModel", screens[2]);
            Assert.Contains("activity: AcquireLegalConsentView", screens[3]);
            Assert.Contains("activity: PrivacyPolicyView  PrivacyPolicyViewModel", screens[4]);
            Assert.Contains("activity: LoginView  LoginViewModel", screens[6]);
        }

        [Fact]
        public void LoginRefusesEmptyAndWrongPasswords_TakesTheRightOneHome()
        {
            var screens = _app.Run(_app.NewDataFolder(), "do GetStartedCommand", "do IAgreeCommand", Alex, "do LoginCommand",
                "set Password wrong", "do LoginCommand", "set Password Passw0rd!", "do LoginCommand");
            // Logging in with no password gives the entry error at index 4; a wrong password gives
            // the login failure at index 6 and stays on the login screen.
            Assert.Contains("ErrorMessage = \"Please enter correct username & password.\"", screens[4]);
            Assert.Contains("ErrorMessage = \"Unable to login with Username or Password. Please try again.\"", screens[6]);
            Assert.Contains("activity: LoginView", screens[6]);
            Assert.Contains("activity: RootNavigationView  RootNavigationViewModel", screens[8]);
            Assert.Contains("fragment: HomeView  HomeViewModel", screens[8]);
        }
    }
}
