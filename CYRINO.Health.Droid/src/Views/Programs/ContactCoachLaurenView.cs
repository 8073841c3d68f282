/*
 * Puts ContactCoachLaurenViewModel on screen as a back-navigation fragment. It only tells the base
 * fragment which layout to inflate and which view scrolls. All other behaviour comes from
 * BaseBackNavigationFragment and the bindings in the view_coach_link layout.
 */
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using FFImageLoading;
using FFImageLoading.Transformations;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ContactCoach;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;

namespace CYRINO.Health.Droid.Views.Programs
{
    /// <summary>
    /// Presents this fragment in the contentFrame container under RootNavigationViewModel, with
    /// fade-in and fade-out for both the enter and exit transitions.
    /// </summary>
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true,
        Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, int.MinValue)]
    [Register("lt.program.droid.views.ContactCoachLaurenView")]
    public class ContactCoachLaurenView : BaseBackNavigationFragment<ContactCoachLaurenViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.view_coach_link;

        /// <summary>
        /// Gives the base fragment the id of the scrollView element in the layout as its scrolling
        /// container.
        /// </summary>
        protected override int? ScrollingViewGroupId => Resource.Id.scrollView;
    }
}
