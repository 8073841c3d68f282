/*
 * Shows QAWorkoutsInfoViewModel in a back-navigation fragment placed in the root content frame
 * with fade transitions. It only supplies the view_qa_workout_info layout. The layout's bindings
 * show the workout information.
 */
using Android.Content;
using Android.OS;
using Android.Support.Annotation;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform.Core;

namespace CYRINO.Health.Droid.Views.QASettings
{
    /// <summary>
    /// Presents the fragment in contentFrame under RootNavigationViewModel, with the same fade
    /// animations for the enter and exit transitions.
    /// </summary>
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true,
    Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, int.MinValue)]

    public class QAWorkoutsInfoView : BaseBackNavigationFragment<QAWorkoutsInfoViewModel>
    {
        /// <summary>
        /// The base fragment inflates and binds this layout.
        /// </summary>
        protected override int FragmentLayoutId => Resource.Layout.view_qa_workout_info;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Returns the base fragment's bound view unchanged. No controls are wired here.
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
