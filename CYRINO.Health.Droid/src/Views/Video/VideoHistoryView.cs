/*
 * Video history root screen. It adds a separately inflated, bound top menu to a header container
 * inside its layout and starts a history refresh each time the fragment resumes.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.Video.ViewModels.History;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.Droid.BindingContext;
using CYRINO.Health.Droid.Infrastructure;

namespace CYRINO.Health.Droid.Views.Video
{
    [Register("lt.video.droid.views." + nameof(VideoHistoryView))]
    [MvvmCross.Core.ViewModels.MvxViewForAttribute(typeof(VideoHistoryViewModel))]
    [MvxFragmentX(typeof(Core.Modules.Main.ViewModels.Home.RootNavigationViewModel), Resource.Id.content_frame_container, true, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right)]
    public class VideoHistoryView : BaseBackNavigationFragment<VideoHistoryViewModel>
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_video_history_root;

        /// <summary>
        /// Scroll view that the base fragment treats as the scrolling container; its header
        /// container receives the top menu.
        /// </summary>
        protected override int? ScrollingViewGroupId { get; set; } = Resource.Id.backing_scrollview;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // BindingInflate with no parent binds the top menu layout against this fragment's
            // binding context, and the view is then added by hand.
            var bindingInflate = this.BindingInflate(Resource.Layout.include_video_history_root_top_menu, null);

            var backing = view.FindViewById<ViewGroup>(Resource.Id.backing_scrollview_header);
            // Adds the top menu to the header so it sits inside the scrolling layout.
            backing.AddView(bindingInflate);

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Started without awaiting so OnResume returns at once; it runs on every resume,
            // including when the user returns from other screens.
            CYRINO.Mobile.Util.TaskHelper.RunNotAwaited(ViewModel.UpdateVideoHistory());
        }
    }
}
