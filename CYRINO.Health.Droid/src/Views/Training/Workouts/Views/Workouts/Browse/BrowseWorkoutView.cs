/*
 * Shows the workout browse list as a back-navigable fragment inside the root navigation layout,
 * with a filter item in its options menu. OnCreateView lets the base fragment inflate the layout.
 * It then attaches a WorkoutListViewAdapter that shares the fragment's binding context, so list
 * rows bind against the same view model. Tapping the filter item goes through a short delay before
 * the view model's FilterCommand runs.
 */
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using MvvmCross.Binding.Droid.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Adapters;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Browse
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.NavigationLayout, true)]
    [Register("lt.workout.droid.views.workouts.browse.BrowseWorkoutView")]
    public class BrowseWorkoutView : BaseBackNavigationFragment<BrowseWorkoutViewModel>
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.page_workouts_browse;
        
        protected override int? MenuId => Resource.Menu.menu_workout_fragment_filter;

        protected override int? ScrollingViewGroupId { get; set; } = Resource.Id.lvWorkouts;

        public override string UniqueImmutableCacheTag { get; } = typeof(BrowseWorkoutViewModel).FullName;


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var itemId = item.ItemId;

            // Only the filter item is handled here; returning true tells Android the selection is
            // consumed, while any other item falls through to the base class.
            if (itemId == Resource.Id.filter_action)
            {
                FilterActionClicked();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var lvWorkouts = view.FindViewById<MvxListView>(Resource.Id.lvWorkouts);
            lvWorkouts.Adapter = new WorkoutListViewAdapter(Context, BindingContext);
            
            return view;
        }

        /// <summary>
        /// Fire-and-forget: the menu handler returns before the command runs.
        /// </summary>
        private async void FilterActionClicked()
        {
            // Delay is needed for menu action animation to play on old android
            await Task.Delay(100);

            ViewModel.FilterCommand.Execute(null);
        }
    }
}
