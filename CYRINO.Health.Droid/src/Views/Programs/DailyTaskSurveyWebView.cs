/*
 * Registers a portrait-only activity with the WebView theme for DailyTaskSurveyWebViewModel. All
 * page loading and display come from BaseWebPageView.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Webkit;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Web;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Programs
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.CybeTix.WebView")]
    public class DailyTaskSurveyWebView : BaseWebPageView<DailyTaskSurveyWebViewModel>
    {
    }
}
