/*
 * MvvmCross shows this fragment for NoCurrentActiveGoalsViewModel inside the active goals
 * container of HomeView, where it only inflates its layout and binds it to that view model.
 */
using Android.OS;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Views.Attributes;

namespace CYRINO.Health.Droid.Views.Main.Home
{
    /// <summary>
    /// Placeholder in the active goals container for the NoCurrentActiveGoalsViewModel state; it
    /// holds no logic beyond binding its layout.
    /// </summary>
    [MvxFragmentPresentation(
        FragmentContentId = Resource.Id.custom_section_activegoals_container,
        FragmentHostViewType = typeof(HomeView)
        )]
    [Android.Runtime.Register("lt.app.health.droid.views.HomeNoCurrentActiveGoalsFragment")]
    [MvvmCross.Core.ViewModels.MvxViewFor(typeof(NoCurrentActiveGoalsViewModel))]
    public class HomeNoCurrentActiveGoalsFragment : MvvmCross.Droid.Support.V4.MvxFragment<NoCurrentActiveGoalsViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base result is ignored; the view returned below is the one the fragment shows.
            base.OnCreateView(inflater, container, savedInstanceState);

            // Inflating with a null parent leaves the view unattached, so the fragment manager can
            // add it to the container itself.
            return this.BindingInflate(Resource.Layout.fragment_homenocurrentactivegoals, null);
        }
    }
}
