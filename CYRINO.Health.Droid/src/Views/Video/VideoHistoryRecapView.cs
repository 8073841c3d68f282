/*
 * Recap screen for a video history entry, with a repeat menu item. The repeat item and the toolbar
 * home button both run view model commands and are reported as handled, so those items never reach
 * the base handler.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using CYRINO.Health.Core.Modules.Video.ViewModels.History;
using CYRINO.Health.Core.Modules.Video.ViewModels.Rate;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Droid.Infrastructure;

namespace CYRINO.Health.Droid.Views.Video
{
    [Register("lt.video.droid.views." + nameof(VideoHistoryRecapView))]
    [MvxViewFor(typeof(VideoHistoryRecapViewModel))]
    [MvxFragmentX(typeof(Core.Modules.Main.ViewModels.Home.RootNavigationViewModel), Resource.Id.content_frame_container, true, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right)]
    public class VideoHistoryRecapView : BaseBackNavigationFragment<VideoHistoryRecapViewModel>
    {
        protected override int? MenuId => Resource.Menu.fragment_repeat;

        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_video_history_recap;

        /// <summary>
        /// Nested scroll view that the base fragment uses as the scrolling container.
        /// </summary>
        protected override int? ScrollingViewGroupId { get; set; } = Resource.Id.nested_scroll_view;

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_repeat)
            {
                // Runs the view model's repeat command and consumes the tap.
                ViewModel.RepeatCommand.Execute(null);
                return true;
            }
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The home or up arrow runs the view model's back command instead of the base
                // handling.
                ViewModel.OnBackPressedCommand.Execute(null);
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
