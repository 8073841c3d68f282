// Run from the start: login help and create account, signing out, Home's goal states, the messages.
using System;
using System.Linq;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The App collection shares one AppFixture, so one backend process serves every class in it,
    /// and xUnit runs the tests of a collection one after another rather than in parallel.
    /// </summary>
    [Collection("App")]
    public class AccountHomeAndMessagesTests
    {
        /// <summary>
        /// This fixture is shared across tests, but each test takes its own folder from
        /// NewDataFolder, so the app's saved state starts fresh while the backend process stays the
        /// same.
        /// </summary>
        private readonly AppFixture _app;

        public AccountHomeAndMessagesTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public void LoginHelpOpensRecoveryPagesAndAsksBeforeCalling_CreateAccountOpensTheSignUpPage()
        {
            // Screen 0 is the start screen, so screens[n] is the screen after the nth command: 3
            // is Login Help, 4 the forgot-password page, 6 the call prompt, 7 after its CANCEL, 10
            // the sign-up page.
            var screens = _app.Run(_app.NewDataFolder(), "do GetStartedCommand", "do IAgreeCommand", "do LoginHelpCommand",
                "do ForgotPasswordCommand", "back", "do CallCommand", "tap Button2", "back", "do CreateAccountCommand", "do RegisterB2BCommand");
            Assert.Contains("activity: LoginHelpView  LoginHelpViewModel", screens[3]);
            Assert.Contains("Url = \"https://my.fitco.example/account/forgot-password.app.html\"", screens[4]);
            Assert.Contains("taps: Button1 \"CALL\", Button2 \"CANCEL\"", screens[6]);
            Assert.DoesNotContain("dialog:", screens[7]);
            Assert.Contains("activity: LoginView", screens[8]);
            Assert.Contains("activity: CreateAccountView  CreateAccountViewModel", screens[9]);
            Assert.Contains("activity: CreateAccountWebView  CreateAccountWebViewViewModel", screens[10]);
            // The sign-up URL is built from BaseAddress, so it follows the loopback port the
            // fixture picked for the backend on this run.
            Assert.Contains("Url = \"" + _app.BaseAddress + "/web/create-account\"", screens[10]);
        }

        [Fact]
        public void SignOutFromHomeAsksFirst_SignOutFromSettings_NextStartShowsLogin()
        {
            var folder = _app.NewDataFolder();
            // Login's five commands put Home at index 5; 6 is the sign-out prompt, 7 after CANCEL,
            // 9 after LOG OUT, 12 after signing in again, 14 after signing out from Settings.
            var screens = _app.Run(folder, AppFixture.Login("alex", "tap signOutMenuItem", "tap Button2", "tap signOutMenuItem", "tap Button1",
                "set UserName alex", "set Password Passw0rd!", "do LoginCommand", "do ViewSettingsCommand", "do ViewLogoutCommand"));
            Assert.Contains("taps: Button1 \"LOG OUT\", Button2 \"CANCEL\"", screens[6]);
            Assert.Contains("fragment: HomeView  HomeViewModel", screens[7]);
            Assert.Contains("activity: LoginView  LoginViewModel", screens[9]);
            Assert.Contains("fragment: HomeView", screens[12]);
            Assert.Contains("fragment: SettingsView  SettingsViewModel", screens[13]);
            Assert.Contains("activity: LoginView  LoginViewModel", screens[14]);

            // A second Run on the same folder is the app's next start; a Login first screen shows
            // the sign-out was kept in the data folder.
            Assert.StartsWith("activity: LoginView  LoginViewModel", _app.Run(folder)[0]);
        }

        [Fact]
        public void HomeShowsGoalsProgramsAndLandingItems_NoGoalsEver_ThenActive_ThenEndedGoals()
        {
            // Home is at 5; "in Source[0]" at 6 steps into the first item, "up" at 7 steps back
            // out, and the click at 8 opens the third tile.
            var alex = _app.Run(_app.NewDataFolder(), AppFixture.Login("alex", "in Source[0]", "up", "do ItemClickCommand Source[2]"));
            Assert.Contains("fragment: HomeActiveGoalsFragment  ActiveGoalsViewModel", alex[5]);
            Assert.Contains("Description=\"Walk 10,000 steps\"", alex[5]);
            Assert.Contains("HealthCoachingItemViewModel", alex[5]);
            Assert.Contains("[2] MealPlansHomeLandingItemViewModel", alex[5]);
            Assert.Contains("TitleText=\"Four weeks to better eating, moving and sleeping.\"", alex[6]);
            // The Meal Plans tile opens the meal plans program.
            Assert.Contains("fragment: ProgramDetailsView  ProgramDetailsViewModel", alex[8]);
            Assert.Contains("Title = \"Meals Made Easy\"", alex[8]);

            // jamie never had a goal: sets one; on the next start tracks it today, ends it, and Back on Home asks again.
            var folder = _app.NewDataFolder();
            // Index 6 is the no-goals-ever Home after btn_left, and 9 the confirmation shown once
            // the second card pick sets the goal.
            var first = _app.Run(folder, AppFixture.Login("jamie", "tap btn_left", "do GoToGoalCategoryCommand",
                "do ItemClickCommand CardItems[1]", "do ItemClickCommand CardItems[2]"));
            Assert.Contains("fragment: HomeNoGoalsEverFragment  NoGoalsEverViewModel", first[6]);
            Assert.Contains("dialog: GoalSetConfirmationView", first[9]);

            // No login commands here: the session from the first run on this folder carries over,
            // so next[0] is already Home; 3 follows accepting tracking, 4 leaving the coach marks,
            // 7 the goal's calendar, 10 Home after the goal ends, 11 one more Back.
            var next = _app.Run(folder, "in GoalSectionViewModel", "in Goals[0]", "do TrackGoalAcceptCommand", "back",
                "do SeeAllGoalsCommand", "in ItemsSource[2]", "do ClickCommand", "tap actionMenuItem", "tap Button1", "back", "back");
            Assert.Contains("fragment: HomeActiveGoalsFragment  ActiveGoalsViewModel", next[0]);
            Assert.Contains("Description=\"Take the stairs\"", next[0]);
            // CompletedGoalsText goes from 0 here to 1 at next[4], after today's tracking is
            // accepted.
            Assert.Contains("CompletedGoalsText = \"0\"", next[0]);
            Assert.Contains("dialog: CoachMarksView  CoachMarksViewModel", next[3]);
            Assert.Contains("CompletedGoalsText = \"1\"", next[4]);
            Assert.DoesNotContain("dialog:", next[4]);
            Assert.Contains("fragment: GoalCalendarView", next[7]);
            Assert.Contains("fragment: HomeNoCurrentActiveGoalsFragment  NoCurrentActiveGoalsViewModel", next[10]);
            // The first Back on Home only shows the toast and leaves the same fragment up instead
            // of closing the app.
            Assert.Contains("toast: Press 'Back' again to exit", next[11]);
            Assert.Contains("fragment: HomeNoCurrentActiveGoalsFragment", next[11]);
        }

        [Fact]
        public void MessagesAreListed_ReadingOneLowersTheUnreadCount_EditModeOnlySelects()
        {
            var folder = _app.NewDataFolder();
            // Index 5 is Home with the unread count, 6 the message list, 7 after reading the
            // fourth message, 8 edit mode, 9 after clicking a message in edit mode, 10 after Back.
            var screens = _app.Run(folder, AppFixture.Login("alex", "do ViewMessagesCommand", "do ClickCommand Messages[3]",
                "tap edit_button", "do ClickCommand Messages[2]", "back"));
            Assert.Contains("MessageCount = 4", screens[5]);
            Assert.Contains("Messages [4]", screens[6]);
            Assert.Contains("[0] NotificationMessageViewModel { IsChecked=False, IsCheckboxVisible=False, Title=\"Read more\"", screens[6]);
            Assert.DoesNotContain("Old news", screens[6]);
            Assert.Contains("MessageCount = 3", screens[7]);
            // In edit mode the click only selects: DisplayTitle counts one selected message, and
            // MessageCount stays at 3.
            Assert.Contains("DisplayTitle = \"1\"", screens[9]);
            Assert.Contains("MessageCount = 3", screens[9]);
            // Back ends edit mode but stays on the notification center.
            Assert.Contains("IsEditMode = False", screens[10]);
            Assert.Contains("fragment: NotificationCenterView", screens[10]);

            // A fresh start on the same folder still shows 3 unread, so the read message stays
            // read across processes.
            Assert.Contains("MessageCount = 3", _app.Run(folder)[0]);
        }
    }
}
