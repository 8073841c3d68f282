/*
 * Shows the layout for NoGoalsEverViewModel in the same HomeView container that
 * HomeActiveGoalsFragment uses, and adds no behaviour of its own.
 */
using Android.OS;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Views.Attributes;

namespace CYRINO.Health.Droid.Views.Main.Home
{
    [MvxFragmentPresentation(
        FragmentContentId = Resource.Id.custom_section_activegoals_container,
        FragmentHostViewType = typeof(HomeView)
        )]
    [Android.Runtime.Register("lt.app.health.droid.views.HomeNoGoalsEverFragment")]
    [MvvmCross.Core.ViewModels.MvxViewFor(typeof(NoGoalsEverViewModel))]
    public class HomeNoGoalsEverFragment : MvvmCross.Droid.Support.V4.MvxFragment<NoGoalsEverViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Inflated with binding and no parent, so the layout's own root becomes the fragment
            // view.
            return this.BindingInflate(Resource.Layout.fragment_homenocurrentactivegoals, null);
        }
    }
}
