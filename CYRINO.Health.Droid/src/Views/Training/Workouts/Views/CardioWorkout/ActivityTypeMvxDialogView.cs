/*
 * Shows the activity-type view model as an AppCompat alert dialog built from the
 * holder_activity_type_view layout. SetupBuilder wires the positive and negative buttons to the
 * view model's save and cancel commands and sets the title text. SetupDialog sizes the window to
 * nearly the full screen before handing off to the base class.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Droid.Views.Main.Dialogs;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.CardioWorkout
{
    [MvxViewFor(typeof(ActivityTypeViewModel))]
    public class ActivityTypeMvxDialogView : BaseMvxDialogView<ActivityTypeViewModel, ActivityTypeViewModel.ActivityParameter>
    {
        public ActivityTypeMvxDialogView()
            : base(CYRINO.Health.Droid.Resource.Layout.holder_activity_type_view)
        {
        }

        protected ActivityTypeMvxDialogView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected override global::Android.Support.V7.App.AlertDialog.Builder SetupBuilder(global::Android.Support.V7.App.AlertDialog.Builder builder)
        {
            // The view model is captured into a local, so the button lambdas, which run later on
            // click, execute the commands of the instance present when the builder was set up.
            var viewModel = ViewModel;
            builder.SetPositiveButton(Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout.ActivityTypeRecource.PositiveText,
                (sender, args) => { viewModel.SaveCommand.Execute(); });
            builder.SetNegativeButton(Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout.ActivityTypeRecource.NegativeText,
                (sender, args) => { viewModel.CancelCommand.Execute(); });
            builder.SetTitle(Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout.ActivityTypeRecource.Title);

            return builder;
        }

        public override void SetupDialog(Dialog dialog, int style)
        {
            // Display size in pixels is read from the default display of this fragment's own
            // Dialog window.
            var display = Dialog.Window.WindowManager.DefaultDisplay;
            DisplayMetrics outMetrics = new DisplayMetrics();
            display.GetMetrics(outMetrics);

            float screenWidth = outMetrics.WidthPixels;
            float screenHeight = outMetrics.HeightPixels;

            // The pixel value TypedValueToPixel gives for 50 dip is subtracted once from each
            // dimension; if it returns 100, a 1080x1920 display yields a 980x1820 dialog.
            int marginInDpi = (int)this.TypedValueToPixel((ComplexUnitType.Dip), 50);

            dialog.Window.SetLayout((int)screenWidth - marginInDpi, (int)screenHeight - marginInDpi);

            // Base setup runs only after the window size has been applied.
            base.SetupDialog(dialog, style);
        }
    }
}
