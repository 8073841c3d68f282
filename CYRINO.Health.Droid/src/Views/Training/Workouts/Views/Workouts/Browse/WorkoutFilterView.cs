/*
 * Presents the workout filter screen: a vertical list of filter options, a label showing the view
 * model's RightButtonText, and an apply item in the options menu whose enabled state follows the
 * view model. Bindings are created in two places because the list and label exist after
 * OnViewCreated, while the apply item exists only once OnCreateOptionsMenu has inflated the menu.
 * Choosing apply waits briefly and then runs ApplyFilterCommand.
 */
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.RecyclerView;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Filter;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Filters;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Filter;
using CYRINO.Health.Core.ViewModels.Filters;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Adapters;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Browse
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.NavigationLayout, true)]
    [Register("lt.workout.droid.views.workouts.browse.WorkoutFilterView")]
    [MvxViewFor(typeof(WorkoutFilterViewModel))]
    public class WorkoutFilterView : BaseBackNavigationFragment<WorkoutFilterViewModel>
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.page_workout_filter;

        protected override int? MenuId => Resource.Menu.menu_workout_filter;

        private TextView _countLabel;
        private IMenuItem _applyActionButton;

        /// <summary>
        /// Binding target for the apply item's enabled state; it reads false until the options menu
        /// has been created and _applyActionButton assigned.
        /// </summary>
        public bool ApplyEnabled
        {
            get => _applyActionButton?.IsEnabled ?? false;
            set => _applyActionButton.SetEnabled(value);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _countLabel = view.FindViewById<TextView>(Resource.Id.countLabel);

            var recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.recycleFilters);
            var rvAdapter = new HealthStrengthFilterAdapter(BindingContext);

            // A LinearLayoutManager lays the filter rows out in a single vertical list; the
            // RecyclerView needs a layout manager to show any rows.
            var layoutManager = new LinearLayoutManager(Context);
            recyclerView.SetLayoutManager(layoutManager);

            recyclerView.Adapter = rvAdapter;

            var set = this.CreateBindingSet<WorkoutFilterView, WorkoutFilterViewModelBase>();

            set.Bind(_countLabel)
                .To(vm => vm.RightButtonText);
            
            set.Apply();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // The binding below writes ApplyEnabled, which calls into _applyActionButton, so the
            // item is looked up first.
            _applyActionButton = menu.FindItem(Resource.Id.applyFilterButton);

            this.CreateBinding().For(v => v.ApplyEnabled)
                .To<TrainingFilterViewModel>(vm => vm.ApplyButtonEnabled)
                .Apply();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var itemId = item.ItemId;

            if (itemId == Resource.Id.applyFilterButton)
            {
                ApplyButton_Click();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Pauses 100 ms, as the browse view does before its filter command, then applies the
        /// filter; async void lets the menu handler return true at once.
        /// </summary>
        private async void ApplyButton_Click()
        {
            await Task.Delay(100);
            ViewModel.ApplyFilterCommand.Execute(null);
        }

    }
}
