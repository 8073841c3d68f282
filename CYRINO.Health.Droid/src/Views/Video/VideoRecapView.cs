/*
 * Fragment presenting the video recap for VideoRecapViewModel in the root content frame. Its menu
 * offers repeat and view-history actions, each mapped to a view model command. The toolbar home
 * button runs the view model's back command instead of the base navigation, and unmatched items
 * fall to the base handler.
 */
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Video.ViewModels.Rate;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Core.ViewModels;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace CYRINO.Health.Droid.Views.Video
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true, Resource.Animator.slide_from_right,
        Resource.Animator.slide_to_right, Resource.Animator.slide_from_right, Resource.Animator.slide_to_right)]
    [Register("lt.video.droid.views.VideoRecapView")]
    public class VideoRecapView : BaseBackNavigationFragment<VideoRecapViewModel>
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_modal_video_recap;
        protected override int? ScrollingViewGroupId { get; set; } = Resource.Id.svVideoRecap;

        /// <summary>
        /// Expression-bodied, so it always yields the recap menu and cannot be reassigned like the
        /// settable properties in sibling views.
        /// </summary>
        protected override int? MenuId => Resource.Menu.menu_video_recap;

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_repeat)
            {
                ViewModel.RepeatCommand.Execute();

                return true;
            }
            if (item.ItemId == Resource.Id.action_view_history)
            {
                ViewModel.ViewHistoryCommand.Execute();

                return true;
            }
            // The home (up) button is intercepted here, so back navigation from the toolbar goes
            // through OnBackPressedCommand in the view model.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                ViewModel.OnBackPressedCommand.Execute();

                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
