/*
 * Shows CreateBehaviorGoalViewModel in a back-navigation fragment placed in the root content
 * frame. It inflates view_goals_behaviour_creating and replaces the default home icon with a close
 * icon. Everything else comes from the base fragment and the layout bindings.
 */
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using FFImageLoading;
using FFImageLoading.Transformations;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Behaviour;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Programs.Adapters;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V4;

namespace CYRINO.Health.Droid.Views.Programs
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true,
       Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, int.MinValue)]
    public class CreateBehaviourGoalView : BaseBackNavigationFragment<CreateBehaviorGoalViewModel>

    {
        /// <summary>
        /// The same layout is also used by the CreateProgramGoalView activity.
        /// </summary>
        protected override int FragmentLayoutId => Resource.Layout.view_goals_behaviour_creating;

        /// <summary>
        /// Overrides the base fragment's home icon with the close drawable in place of the default.
        /// </summary>
        protected override int? HomeIconId => Resource.Drawable.close;
    }
}
