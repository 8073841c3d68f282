/*
 * Shows the behaviour-goal choices as a list fragment. The base class inflates
 * view_goals_behaviour_selection and binds it to BehaviorGoalSelectionViewModel. OnCreateView then
 * finds the recycler, gives it a vertical LinearLayoutManager and attaches a BehaviourGoalsAdapter
 * built on the fragment's binding context.
 */
using Android.Content.Res;
using Android.Support.V7.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Behaviour;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Programs.Adapters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V4;
using Android.OS;
using CYRINO.Health.Droid.CustomUI.Controls;

namespace CYRINO.Health.Droid.Views.Programs
{
    /// <summary>
    /// Hosts the fragment in contentFrame under RootNavigationViewModel, with fade animations for
    /// its transitions.
    /// </summary>
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true,
        Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, int.MinValue)]
    public class BehaviourGoalSelectionView : BaseBackNavigationFragment<BehaviorGoalSelectionViewModel>
    {
        /// <summary>
        /// Kept as a field after lookup in OnCreateView.
        /// </summary>
        MvxRecyclerViewX _recycler;

        protected override int FragmentLayoutId => Resource.Layout.view_goals_behaviour_selection;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base call must run first, because it inflates the layout that the lookup below
            // searches.
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // FindViewById returns null if the layout lacks this id, and the next line would then
            // fail.
            _recycler = view.FindViewById<MvxRecyclerViewX>(Resource.Id.behaviourGoalsRecyclerView);
            // Without a layout manager the RecyclerView lays out no rows; Activity supplies the
            // context for it.
            _recycler.SetLayoutManager(new LinearLayoutManager(Activity));
            // The adapter shares this fragment's binding context so rows bind against the same
            // view model.
            _recycler.Adapter = new BehaviourGoalsAdapter((IMvxAndroidBindingContext)BindingContext);

            return view;
        }
    }
}
