/*
 * Shows the task cheer message interrupter as a dialog fragment and starts its image animation
 * once the base class has inflated the layout. Above Lollipop, the drawable that the image view
 * already holds is started directly. On older versions, the image is rebuilt from the view model's
 * ImagePath.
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
    public class TaskCheerMessageView : BaseInterrupterDialogView<TaskCheerMessageViewModel>
    {
        protected override int LayoutId { get; } = Resource.Layout.TaskCheerMessageView;
        public TaskCheerMessageView()
        {
        }

        protected TaskCheerMessageView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View root = base.OnCreateView(inflater, container, savedInstanceState);
            var image = root.FindViewById<Droid.CustomUI.Controls.ImageView.ImageViewX>(Resource.Id.interrupterImage);

            // Newer platforms start the existing drawable through IAnimatable, and a null drawable
            // is skipped by the null check.
            if (Build.VERSION.SdkInt > BuildVersionCodes.Lollipop)
            {
                var drawable = image.Drawable;
                drawable?.JavaCast<IAnimatable>().Start();
            }
            else
            {
                // This branch reads ViewModel, so the view model must be set before OnCreateView
                // runs.
                image.ResetAnimatedVectorDrawable(ViewModel.ImagePath);
            }

            return root;
        }
    }
}
