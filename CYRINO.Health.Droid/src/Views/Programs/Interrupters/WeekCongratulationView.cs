/*
 * Shows the week congratulation interrupter as a dialog with an animated image. LayoutId supplies
 * the layout to the base dialog view, and OnCreateView then finds the image in that view and
 * starts its animation. On newer platforms it starts the inflated drawable directly; on Lollipop
 * and older it rebuilds the drawable from the view model's image path.
 */
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Dialogs;



namespace CYRINO.Health.Droid.Views.Programs.Interrupters
{
    [MvxDialogFragmentX]
    public class WeekCongratulationView : BaseInterrupterDialogView<WeekCongratulationViewModel>
    {
        protected override int LayoutId { get; } = Resource.Layout.WeekCongratulationView;
        public WeekCongratulationView()
        {
        }

        /// <summary>
        /// Xamarin.Android uses this constructor when it wraps an existing Java instance of the
        /// dialog, so it only passes the handle to the base.
        /// </summary>
        protected WeekCongratulationView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View root = base.OnCreateView(inflater, container, savedInstanceState);
            // The layout must contain interrupterImage; if the id is missing the lookup returns
            // null and both branches below throw.
            var image = root.FindViewById<Droid.CustomUI.Controls.ImageView.ImageViewX>(Resource.Id.interrupterImage);
            
            // Newer platforms start the layout's drawable directly; Lollipop and older rebuild it
            // from the image path.
            if (Build.VERSION.SdkInt > BuildVersionCodes.Lollipop)
            {
                var drawable = image.Drawable;
                // A missing drawable is skipped; a present one must support animation.
                drawable?.JavaCast<IAnimatable>().Start();
            }
            else
            {
                // This branch reads ViewModel, so the view model must already be attached when the
                // view is created.
                image.ResetAnimatedVectorDrawable(ViewModel.ImagePath);
            }

            return root;
        }
    }
}
