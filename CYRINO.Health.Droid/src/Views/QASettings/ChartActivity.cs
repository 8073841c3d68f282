/*
 * Shows ChartViewModel in a portrait, transparent-themed activity that only inflates
 * activity_qa_chart. The layout's bindings do the rest.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Droid.Views.Main;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Droid.Infrastructure;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.Views.QASettings
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.CybeTix.Transparent", WindowSoftInputMode = SoftInput.AdjustResize)]
    [MvxViewFor(typeof(ChartViewModel))]
    public class ChartActivity : BaseAlbevanActivity<ChartViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Content is set after base.OnCreate, which is the order Android activities need.
            SetContentView(Resource.Layout.activity_qa_chart);
        }
    }
}
