/*
 * Articles screen shown as a fragment in the root navigation's content frame, with slide-in and
 * slide-out animations. It inflates its own layout, keeps the bottom bar shown, and names the
 * scrolling container that the base fragment uses.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using CYRINO.Health.Core.Modules.Main.Articles;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using Android.Support.Design.Widget;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using BottomBarHelper = CYRINO.Health.Droid.Infrastructure.Helpers.BottomBarHelper;
using CYRINO.Health.Droid.Views.Main.Abstractions;

namespace CYRINO.Health.Droid.Views
{
    [Register("lt.app.health.droid.views." + nameof(ArticlesView))]
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame_container, true, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right)]
    public class ArticlesView : BaseDrawerNavigationFragment<ArticlesViewModel>
    {
        public ArticlesView()
        {
            // Set in the constructor so the value is in place before the base fragment builds any
            // view.
            BottomBarAppearingBehavior = BottomBarHelper.BottomBarAppearingBehavior.Show;
        }

        protected override int FragmentLayoutId => Resource.Layout.fragment_lt_articles;

        /// <summary>
        /// Id of the scrolling view group in fragment_lt_articles that is handed to the base
        /// fragment.
        /// </summary>
        protected override int? ScrollingViewGroupId => Resource.Id.content_view;
    }
}
