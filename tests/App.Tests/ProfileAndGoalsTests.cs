// Run from the start: profile with its photo, articles, web pages and settings; creating goals
// (suggested, own, restarted from history); tracking a goal on its calendar.
using System;
using System.IO;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The class runs in the shared App collection, one test at a time with the other classes,
    /// against the single backend.
    /// </summary>
    [Collection("App")]
    public class ProfileAndGoalsTests
    {
        private static readonly string[] Login = AppFixture.Login("alex");
        private readonly AppFixture _app;

        public ProfileAndGoalsTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Login is prepended, Home is checked at index 5, and the array is returned from there, so
        /// s[0] is Home and s[n] is the screen after the nth command given here.
        /// </summary>
        private string[] RunLoggedIn(string folder, params string[] commands)
        {
            var screens = _app.Run(folder, Concat(Login, commands));
            Assert.Contains("fragment: HomeView  HomeViewModel", screens[5]);
            return screens[5..];
        }

        /// <summary>
        /// Copies both arrays into one new array, the first's items and then the second's; neither
        /// input is changed.
        /// </summary>
        private static string[] Concat(string[] first, string[] second)
        {
            var all = new string[first.Length + second.Length];
            first.CopyTo(all, 0);
            second.CopyTo(all, first.Length);
            return all;
        }

        [Fact]
        public void ProfilePhotoFromTheGallery_ArticlesWebPageAndSettings()
        {
            var folder = _app.NewDataFolder();
            // The data folder gets a Pictures folder holding beach.jpg before the app's first
            // start, so Choose From Library has a file to offer.
            Directory.CreateDirectory(Path.Combine(folder, "Pictures"));
            File.WriteAllBytes(Path.Combine(folder, "Pictures", "beach.jpg"), new byte[] { 0xff, 0xd8, 0xff, 0xd9 });
            // Index 1 is the profile, 4 the photo editor from the gallery, 5 after leaving it with
            // home, 8 the editor again, 9 after crop, 11 articles, 12 the web page, 13 after Back,
            // 14 Articles tapped again, 15 settings.
            var s = RunLoggedIn(folder, "do ViewProfileCommand", "in ItemsSource[0]", "do ShowChoosePhotoDialog", "tap Text1 Choose From Library", "tap home",
                "in ItemsSource[0]", "do ShowChoosePhotoDialog", "tap Text1 Choose From Library", "tap btnCrop", "up",
                "do BottomNavigateCommand Articles", "do OpenWebPageCommand Source[1]", "back", "do BottomNavigateCommand Articles",
                "do ViewSettingsCommand");
            Assert.Contains("fragment: ProfileView  ProfileViewModel", s[1]);
            Assert.Contains("activity: ProfileEditPhotoView  EditPhotoViewModel", s[4]);
            // Leaving the editor with home keeps "add photo"; only the crop at 9 turns the button
            // to "edit photo".
            Assert.Contains("ButtonText=\"add photo\"", s[5]);
            Assert.Contains("activity: ProfileEditPhotoView  EditPhotoViewModel", s[8]);
            Assert.Contains("ButtonText=\"edit photo\"", s[9]);
            Assert.Contains("fragment: ArticlesView  ArticlesViewModel", s[11]);
            Assert.Contains("Source [3]", s[11]);
            Assert.Contains("Url = \"https://magazine.example/category/fitness/\"", s[12]);
            Assert.Contains("fragment: ArticlesView", s[13]);
            // The tab of the screen shown, tapped again, leaves that screen open.
            Assert.Contains("fragment: ArticlesView  ArticlesViewModel", s[14]);
            Assert.Contains("fragment: SettingsView  SettingsViewModel", s[15]);
        }

        [Fact]
        public void GoalsCreatedFromASuggestionOwnTextAndHistory_BackReachesHome()
        {
            // Index 3 is the suggested goal's confirmation, 4 the profile with that goal, 5 Home
            // after Back, 8 the create-goal form, 9 save with no text, 11 save with the long text,
            // 14 the own goal saved, 18 after ending a goal, 20 the restart option, 21 the
            // previous goals, 23 the restarted goal, 24 Home.
            var s = RunLoggedIn(_app.NewDataFolder(), "do GoToGoalCategoryCommand", "do ItemClickCommand CardItems[0]", "do ItemClickCommand CardItems[0]",
                "do ButtonCommand", "back", "do GoToGoalCategoryCommand", "do ItemClickCommand CardItems[1]", "do ItemClickCommand CardItems[3]", "do SaveCommand",
                "set GoalText Drink eight glasses of water every single day of the week, even on Sundays", "do SaveCommand",
                "set GoalText Drink eight glasses of water", "do SaveCommand", "do ButtonCommand",
                "in ItemsSource[3]", "do ClickCommand", "tap actionMenuItem", "tap Button1",
                "in ItemsSource[4]", "do ClickCommand", "do ItemClickCommand CardItems[3]", "do ItemClickCommand CardItems[0]", "do ButtonCommand", "back");
            Assert.Contains("dialog: GoalSetConfirmationView  GoalSetConfirmationViewModel", s[3]);
            Assert.Contains("fragment: ProfileView", s[4]);
            Assert.Contains("Text=\"Eat 5 servings of vegetables\"", s[4]);
            Assert.Contains("fragment: HomeView", s[5]);
            Assert.Contains("fragment: CreateGoalView  CreateGoalViewModel", s[8]);
            // Save refuses empty text here and the long sentence at 11; only the shorter text set
            // before 13 is saved.
            Assert.Contains("SaveCommand cannot execute now", s[9]);
            Assert.Contains("SaveCommand cannot execute now", s[11]);
            Assert.Contains("Title=\"Goal #3\", IconName=null, ButtonText=null, Text=\"Drink eight glasses of water\"", s[14]);
            Assert.Contains("HistoryGoalItemViewModel", s[18]);
            Assert.Contains("Text=\"Restart a Previous Goal\"", s[20]);
            Assert.Contains("fragment: SelectFromPreviosGoalsView  SelectFromPreviosGoalsViewModel", s[21]);
            Assert.Contains("Title=\"Goal #3\", IconName=null, ButtonText=null, Text=\"Eat 5 servings of vegetables\"", s[23]);
            Assert.Contains("fragment: HomeView  HomeViewModel", s[24]);
        }

        [Fact]
        public void GoalTrackedOnItsCalendar_OnlyActiveDaysOpenTracking()
        {
            // The day of the month as text, matched against the calendar's day labels.
            var today = DateTime.Now.Day.ToString();
            // Any day other than today works: on the 15th this taps "1", and on the 1st it taps
            // "2".
            var inactive = today == "1" ? "2" : "1";
            // Index 6 is the calendar, 7 after tapping the other day, 8 after tapping today, 9
            // after Yes, 10 inside the first item.
            var s = RunLoggedIn(_app.NewDataFolder(), "do GoToGoalCategoryCommand", "do ItemClickCommand CardItems[2]", "do ItemClickCommand CardItems[0]",
                "do ButtonCommand", "in ItemsSource[3]", "do ClickCommand", "tap CalendarDayTextView " + inactive, "tap CalendarDayTextView " + today,
                "tap yesButton", "in Items[0]");
            Assert.Contains("fragment: GoalCalendarView  GoalCalendarViewModel", s[6]);
            Assert.DoesNotContain("yesButton", s[7]);
            Assert.Contains("taps: yesButton, noButton, cancelTrackingTextView", s[8]);
            Assert.DoesNotContain("taps: yesButton", s[9]);
            // The Date shows today at midnight, in MM/dd/yyyy HH:mm:ss form with the invariant
            // culture, so its time part is 00:00:00.
            Assert.Contains($"Title=\"{today}\", Date={DateTime.Now.Date.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)}, IsCompleted=True", s[10]);
        }
    }
}
