/*
 * Exercise filter screen. It shows a recycler list of filters, a count label bound to
 * RightButtonText, and a Done menu item. The item's enabled state follows ApplyButtonEnabled
 * through the Enabled property, and tapping it runs ApplyFilterCommand after a short delay.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Filters;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Exercises
{
	[MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.navigation_home, addToBackStack: true,
		enterAnimation: Resource.Animation.design_fragment_slide_in_up, exitAnimation: Resource.Animation.design_fragment_slide_out_down,
		popEnterAnimation: Resource.Animation.design_fragment_slide_in_up, popExitAnimation: Resource.Animation.design_fragment_slide_out_down
	)]
	[Register("lt.workout.droid.views.exercises.ExerciseFilterView")]
	[MvxViewFor(typeof(ExerciseFilterViewModel))]
	public class ExerciseFilterView : BaseBackNavigationFragment<ExerciseFilterViewModel>
	{
		private bool _enabled;
		private IMenuItem _applyButton;
		private TextView _countLabel;


		protected override int FragmentLayoutId { get => Resource.Layout.TrainingFilterView; }
		protected override int? MenuId => Resource.Menu.doneMenu;

		public bool Enabled
		{
			get => _enabled;
			// The setter uses _applyButton directly. The binding that drives it is created only in
			// OnCreateOptionsMenu after the item is found, so setting Enabled before the menu
			// exists would throw a null reference exception.
			set { _enabled = value; _applyButton.SetEnabled(_enabled); }
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			var recyclerView = (MvxRecyclerView)view.FindViewById(Resource.Id.fragment_exercise_recycler_view_filter);

			var layoutManager = new LinearLayoutManager(Context);
			recyclerView.SetLayoutManager(layoutManager);

			// The adapter gets this fragment's binding context, cast to the Android binding
			// context type its constructor takes.
			recyclerView.Adapter = new Droid.Views.Adapters.CustomFilterAdapter((MvvmCross.Binding.Droid.BindingContext.IMvxAndroidBindingContext)BindingContext);

			_countLabel = view.FindViewById<TextView>(Resource.Id.fragment_exercise_assigned_count);

			// The set is typed on TrainingFilterViewModel, so the bound view model must expose
			// RightButtonText.
			var bindingSet = this.CreateBindingSet<ExerciseFilterView, Core.Modules.Workouts.ViewModels.Filters.TrainingFilterViewModel>();
			bindingSet.Bind(_countLabel).To(vm => vm.RightButtonText);
			bindingSet.Apply();

		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			_applyButton = menu.FindItem(Resource.Id.mnu_done);
			// The last known value is applied before the binding exists, so a recreated menu keeps
			// its enabled state.
			_applyButton.SetEnabled(Enabled);
			this.CreateBinding(this).For(v => v.Enabled).To<TrainingFilterViewModel>((vm)=>vm.ApplyButtonEnabled).Apply();
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Resource.Id.mnu_done)
			{
				ApplyButton_Click();
				return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		protected async void ApplyButton_Click()
		{
			// Waits 100 ms and then runs the command; the tap has already been reported as handled
			// by then.
			await Task.Delay(100);
			ViewModel.ApplyFilterCommand.Execute();
		}
	}
}
