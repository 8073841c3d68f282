/*
 * Fragment that shows a strength workout's details in tabs, with a Start Workout button and a
 * favorite item in the options menu. OnCreateView gives the view pager a tab adapter that shares
 * the fragment's binding context, links the tab strip to it and wires the start button. The
 * favorite item stays hidden while the view model's initial data loads. Bind then ties it to
 * IsInitialDataLoading and IsFavorited, which reveals it once loading ends and swaps its icon with
 * the favorite state.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Views;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Strength;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts
{
	[MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true, Resource.Animation.fragment_not_active_animation, Resource.Animation.pop_in_up, Resource.Animation.fragment_not_active_animation, Resource.Animation.pop_in_up)]
	[Register("lt.workout.droid.views.workouts.strength.StrengthWorkoutDetailsView")]
	public class StrengthWorkoutDetailsView : BaseBackNavigationFragment<StrengthWorkoutDetailsViewModel>
	{
		IMenuItem _favoriteMenuAction;

		View _root;
		BindableViewPager _viewPager;
		ButtonX _btnStartWorkout;

		protected override int? MenuId => Resource.Menu.strengh_workout_details_menu;
		protected override int FragmentLayoutId { get; } = Resource.Layout.strength_workout_details_view;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			_root = base.OnCreateView(inflater, container, savedInstanceState);

			_viewPager = _root.FindViewById<BindableViewPager>(Resource.Id.viewPager);
			_viewPager.Adapter = new StrengthWorkoutDetailsTabsAdapter(Activity, (IMvxAndroidBindingContext)BindingContext);

			TabLayout tabLayout = _root.FindViewById<TabLayout>(Resource.Id.tlTabs);
			tabLayout.Visibility = ViewStates.Visible;
			tabLayout.SetupWithViewPager(_viewPager);

			Init();

			return _root;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);

			_favoriteMenuAction = menu.FindItem(Resource.Id.workout_details_favorite);
			// Hidden while initial data is loading; the IsDataLoading binding reveals it later.
			_favoriteMenuAction.SetVisible(!ViewModel.IsInitialDataLoading);

			// This must follow the FindItem call, because applying the binding sets IsFavotired,
			// whose setter uses the menu item directly.
			Bind();
		}

		/// <summary>
		/// Used only as a binding target; the getter always returns true.
		/// </summary>
		public bool IsFavotired { get { return true; } set => _favoriteMenuAction.SetIcon(value ? Resource.Drawable.favourite_enabled : Resource.Drawable.favourite_disabled); }

		protected void Bind()
		{
			var set = this.CreateBindingSet<StrengthWorkoutDetailsView, StrengthWorkoutDetailsViewModel>();
			set.Bind(this).For(v => v.IsDataLoading).To(vm => vm.IsInitialDataLoading);
			set.Bind(this).For(v => v.IsFavotired).To(vm => vm.IsFavorited);
			set.Apply();
		}

		public bool IsDataLoading
		{
			get => false;
			set
			{
				// A true value and any update that arrives before the view model exists are
				// ignored, so this setter can only reveal the item, never hide it.
				if (ViewModel == null || value) return;
				_favoriteMenuAction?.SetVisible(true);
			}
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Resource.Id.workout_details_favorite)
			{
				FavoriteButton_Click();
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		void Init()
		{
			SetupButtons();
		}
		void SetupButtons()
		{
			_btnStartWorkout = _root.FindViewById<ButtonX>(Resource.Id.btnStartWorkout);
			_btnStartWorkout.Text = AppRes.Strings.StartWorkout;
			_btnStartWorkout.Click += BtnStartWorkout_Click;
		}

		async void BtnStartWorkout_Click(object sender, System.EventArgs e)
		{
			// The command runs only after this awaited animation delay completes. The null checks
			// then guard against a missing view model or command.
			await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
			ViewModel?.StartWorkoutCommand?.Execute();
		}

		protected void FavoriteButton_Click()
		{
			// Taps during initial loading do nothing.
			if (ViewModel.IsInitialDataLoading) return;

			ViewModel.Favorite.Execute();
		}
	}
}
