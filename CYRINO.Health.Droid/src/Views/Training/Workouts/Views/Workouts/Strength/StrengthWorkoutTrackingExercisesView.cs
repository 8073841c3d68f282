/*
 * Fragment shown during a strength workout that lists its exercises and offers a Continue action
 * in the options menu. OnCreateView gives the exercise list an adapter that shares the fragment's
 * binding context. When the menu is created, the Continue item is found and its visibility is
 * bound to the view model's IsContinue flag. Choosing it runs ContinueWorkout unless a blocking
 * loader is showing.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Adapters;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Strength.Exercises;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Strength
{
	[MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true, Resource.Animation.fragment_not_active_animation, Resource.Animation.pop_in_up, Resource.Animation.fragment_not_active_animation, Resource.Animation.pop_in_up)]
	[Register("lt.workout.droid.views.workouts.strength.StrengthWorkoutTrackingExercisesView")]
	[MvxViewFor(typeof(StrengthWorkoutTrackingExercisesViewModel))]
	public class StrengthWorkoutTrackingExercisesView : BaseBackNavigationFragment<StrengthWorkoutTrackingExercisesViewModel>
	{
		MvxListView _lvExercises;
		IMenuItem _continueMenuAction;

		/// <summary>
		/// Only the setter matters: the binding writes IsContinue through it, and the getter always
		/// reports true. Writes that arrive before the menu item exists are dropped.
		/// </summary>
		public bool ContinueActionVisible { get { return true; } set => _continueMenuAction?.SetVisible(value); }

		protected override int? MenuId => Resource.Menu.strengh_workout_tracking_exercises_menu;
		protected override int FragmentLayoutId { get; } = Resource.Layout.strength_workout_tracking_exercises_view;


		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View root = base.OnCreateView(inflater, container, savedInstanceState);

			_lvExercises = root.FindViewById<MvxListView>(Resource.Id.lvExercises);
			_lvExercises.Adapter = new StrengthWorkoutExercisesListViewAdapter(Context, (IMvxAndroidBindingContext)BindingContext);

			return root;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);

			_continueMenuAction = menu.FindItem(Resource.Id.strength_workout_tracking_exercises_menu_continue);

			// The binding is created only after the item is found, so applying it pushes the
			// current value straight onto the item.
			this.CreateBinding(this).For(v => v.ContinueActionVisible).To<StrengthWorkoutTrackingExercisesViewModel>(vm => vm.IsContinue).Apply();
		}
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Resource.Id.strength_workout_tracking_exercises_menu_continue)
			{
				ContinueButton_Click();
				// Returning true marks the item as handled, so the base class does not process it.
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		private void ContinueButton_Click()
		{
			// Taps while the blocking loader is shown do nothing.
			if (ViewModel.ShowBlockingLoader) return;

			ViewModel.ContinueWorkout.Execute();
		}
	}
}
