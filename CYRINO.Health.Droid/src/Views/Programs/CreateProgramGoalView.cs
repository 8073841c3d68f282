/*
 * Shows CreateProgramGoalViewModel in its own portrait-only activity rather than in a fragment. It
 * reuses the behaviour-goal creation layout and swaps the up arrow for a close icon. The activity
 * is transparent-themed and resizes when the soft keyboard opens.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Platform;

namespace CYRINO.Health.Droid.Views.Programs
{
    /// <summary>
    /// AdjustResize shrinks the window when the keyboard appears, so fields near the bottom can
    /// stay visible.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.CybeTix.Transparent", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class CreateProgramGoalView : BaseAlbevanActivity<CreateProgramGoalViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Uses the same layout as CreateBehaviourGoalView, bound here to a different view
            // model type.
            SetContentView(Resource.Layout.view_goals_behaviour_creating);

            // Called after SetContentView, so the action bar exists when the close drawable
            // becomes the up indicator.
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.close);
        }
    }
}
