/*
 * Lists measurements for a daily task in a portrait activity. A recycler view uses
 * MeasureRecyclerAdapter, which shares the activity's binding context. An invisible focusable
 * layout takes focus when the screen opens and again before the back press is handled. This keeps
 * input fields in the rows from holding focus at those moments.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main;
using CYRINO.Health.Droid.Views.Programs.Adapters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Views.Attributes;

namespace CYRINO.Health.Droid.Views.Programs
{
    [MvxActivityPresentation(ViewModelType = typeof(DailyTaskMeasurementViewModel), ViewType = typeof(DailyTaskMeasurementViewView))]
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.CybeTix.Transparent")]
    public class DailyTaskMeasurementViewView : BaseAlbevanActivity<DailyTaskMeasurementViewModel>
    {
        /// <summary>
        /// A focusable layout kept only as a focus target. It is filled in OnCreate, which must run
        /// before OnBackPressed can use it.
        /// </summary>
        private RelativeLayout _focusTrick;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_daily_task_measurement);

            var recyclerView = FindViewById<MvxRecyclerViewX>(Resource.Id.recyclerView);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            // The cast expects the base activity's BindingContext to be an
            // IMvxAndroidBindingContext; any other implementation throws here.
            recyclerView.Adapter = new MeasureRecyclerAdapter((IMvxAndroidBindingContext)BindingContext);
            // Tells the RecyclerView that changes to the adapter's items do not change its own
            // size, so it skips relayout of itself on updates.
            recyclerView.HasFixedSize = true;

            _focusTrick = FindViewById<RelativeLayout>(Resource.Id.focusTrick);
            // Takes focus away from any field in the rows as soon as the screen is built.
            _focusTrick.RequestFocus();
        }

        public override void OnBackPressed()
        {
            // Moves focus off any edited field before the base back handling closes the screen.
            _focusTrick.RequestFocus();
            base.OnBackPressed();
        }
    }
}
