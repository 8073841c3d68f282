// Run from the start: the rating request that each app launch to home may show, reached the QA way
// (Dev configuration: the mock rating service with a newer build and no minimum launches), then postponed.
// The notification of a monitor that drops while a started workout runs in the background is seen in CardioHistoryAndExercisesTests'
// heart-rate workout, on the path that workout takes.
using System;
using System.Linq;
using Xunit;

namespace App.Tests
{
    [Collection("App")]
    public class RatingRequestLaunchTests
    {
        private static readonly string[] Login = AppFixture.Login("alex");
        private readonly AppFixture _app;

        public RatingRequestLaunchTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public void QaRatingMock_ShowsTheRequestOnTheNextLaunch_RemindLaterKeepsItAwayOnTheLaunchAfter()
        {
            var s = _app.RunIn("Dev", _app.NewDataFolder(), Login.Concat(new[]
            {
                "do ViewSettingsCommand", "do QASettingsCommand", "in SettingsItems[23]", "do ClickCommand",
                "tap f_qa_request_rating_reset_feature_btn", "set IsEnabled true", "tap f_qa_request_rating_btn_plus_minor_version",
                "set MinLaunches 0", "back", "back", "back", "back", "back", "launch",
                "tap f_app_rating_thumbs_thumb_up_img", "tap RemindButton", "back", "back", "launch"
            }).ToArray());

            Assert.DoesNotContain("snackbar:", s[10]);
            Assert.Contains("snackbar: Request Rating was reset to initial params.", s[11]);
            Assert.Contains("MockAppVersion = 2", s[12]);
            Assert.Contains("(no activity: the app has closed)", s[18]);
            Assert.Contains("activity: AppRatingThumbsView", s[19]);
            Assert.Contains("activity: AppRatingChooseActionView", s[20]);
            Assert.Contains("fragment: HomeView  HomeViewModel", s[21]);
            Assert.Contains("(no activity: the app has closed)", s[23]);
            Assert.Contains("fragment: HomeView  HomeViewModel", s[24]);
            Assert.DoesNotContain("AppRatingThumbsView", s[24]);
        }
    }
}
