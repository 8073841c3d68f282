/*
 * Fragment listing videos for VideoListViewModel inside the root navigation's content frame, with
 * slide-in and slide-out animations. The filter item on its toolbar menu runs the view model's
 * filter command. Every other menu item falls through to the base fragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Video.ViewModels.Overview;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Video
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true, Resource.Animator.slide_from_right,
        Resource.Animator.slide_to_right, Resource.Animator.slide_from_right, Resource.Animator.slide_to_right)]
    [Register("lt.video.droid.views.VideoListView")]
    [MvxViewFor(typeof(VideoListViewModel))]
    public class VideoListView : BaseBackNavigationFragment<VideoListViewModel>
    {
        /// <summary>
        /// Layout, scrolling container and toolbar menu resources read by the base fragment to
        /// build the screen.
        /// </summary>
        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_modal_video_list;
        protected override int? ScrollingViewGroupId { get; set; } = Resource.Id.rvVideoList;
        protected override int? MenuId { get; set; } = Resource.Menu.toolbar_content;

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_filter)
            {
                // Returning true right after executing marks the selection handled, so the base
                // handler never sees the filter item.
                ViewModel.FilterCommand.Execute();

                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
