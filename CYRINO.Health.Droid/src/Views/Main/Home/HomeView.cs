/*
 * Shows the home landing screen. It holds a recycler of landing items that fades in after layout,
 * an animated vector background whose playback follows the view model, and an options menu for
 * profile, feedback and sign out. Bindings set three view properties whose setters act at once:
 * the drawable's play state, navigation to the goal section's header view model, and an
 * options-menu refresh whenever the blocking loader changes. Each start first tries to reopen a
 * cardio workout still running in the heart-rate service, then resumes the animation; each stop
 * cancels the blocking download and halts the animation. The fragment also handles clicks on the
 * adapter's coaching popup and releases the drawable and popup when its view is destroyed.
 */
using System;
using System.Linq;
using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Graphics.Drawable;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Java.Lang;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.LandingItems;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using Helpers = CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Main.Adapters;
using CYRINO.Health.Droid.Views.Training.Workouts.Services;
using CYRINO.Mobile.Util;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform;

namespace CYRINO.Health.Droid.Views.Main.Home
{
	[MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.page_container, true, enterAnimation: Resource.Animation.slide_in_left, exitAnimation: Resource.Animation.slide_out_right, popEnterAnimation: Resource.Animation.slide_in_left, popExitAnimation: Resource.Animation.slide_out_right)]
	[Register("lt.app.health.droid.views.HomeView")]
	[MvxViewFor(typeof(HomeViewModel))]
	public class HomeView : BaseDrawerNavigationFragment<HomeViewModel>, AdapterView.IOnItemClickListener
	{
		private bool _isAnimatedDrawablePlaying;
		public HomeView() : base()
		{
			BottomBarAppearingBehavior = Helpers.BottomBarHelper.BottomBarAppearingBehavior.Show;
		}

		protected override int FragmentLayoutId => Resource.Layout.fragment_home;

		protected override int? MenuId => Resource.Menu.home_menu_items;

		protected override int? ScrollingViewGroupId => Resource.Id.homeRecycler;

		private MvxViewModel _headerViewModel;
		private ImageView _animatedImageView;
		private HomeLandingRecyclerAdapter _adapter;
		private bool _invalidateMenu;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = base.OnCreateView(inflater, container, savedInstanceState);

			_animatedImageView = view.FindViewById<ImageView>(Resource.Id.imgAnimated);

			AnimatedVectorDrawableCompat avd =
				AnimatedVectorDrawableCompat.Create(Context, Resource.Drawable.walk_in_springfield);
			_animatedImageView.SetImageDrawable(avd);

			MvxRecyclerViewX recycler = view.FindViewById<MvxRecyclerViewX>(Resource.Id.homeRecycler);
			// The recycler starts transparent; the posted action below fades it in.
			recycler.Alpha = 0;
			recycler.HasFixedSize = true;

			_adapter = new HomeLandingRecyclerAdapter(BindingContext, this);

            recycler.Adapter = _adapter;

			// Posting defers this until the recycler has been laid out. It then scrolls to the
			// first item and animates alpha from 0 to 1 over the medium animation time.
			recycler.Post(() =>
			{
				recycler.ScrollToPosition(0);
				recycler.Animate()
					.Alpha(1.0f)
					.SetDuration(Resources.GetInteger(Resource.Integer.config_mediumAnimTime))
					.Start();
			});
			
			SetTitleImage(Resource.Drawable.th_logo);
			return view;
		}
		
		public void OnItemClick(AdapterView parent, View view, int position, long id)
		{
			// Any popup click closes the popup first, even when no reschedule item exists.
			EnsurePopupWindowDissmissed(_adapter.PopupMenu);
			
			// Only the first reschedule item in the landing source is acted on. Without one, the
			// click is ignored.
			HealthRescheduleItemViewModel coachingReschedule = ViewModel.Source.OfType<HealthRescheduleItemViewModel>().FirstOrDefault();
		
			if (coachingReschedule == null)
			{
				return;
			}
		
			string command = (string)parent.GetItemAtPosition(position);
			
			// The popup row's text is the key, and the dictionary maps it to a dropdown constant.
			// A mapped value other than the two handled constants does nothing.
			switch (HomeLandingRecyclerAdapter.CoachingDropdownSource[command])
			{
				case HomeLandingRecyclerAdapter.RescheduleDropdownItem:
					ViewModel.RescheduleConsultationCommand.Execute(coachingReschedule.Registration);
					break;
				case HomeLandingRecyclerAdapter.CancelCallDropdownItem:
					ViewModel.CancelCallCommand.Execute(coachingReschedule.Registration);
					break;
			}
		}

		protected override void OnBindViewModel(MvxFluentBindingDescriptionSet<BaseHealthFragment<HomeViewModel>, HomeViewModel> bindingSet)
		{
			bindingSet.Bind(this)
				.For(v => v.IsAnimatedDrawablePlaying)
				.To(m => m.IsAnimatedBackgroundVisible);
			
			bindingSet.Bind(this)
				.For(v => v.HeaderViewModel)
				.To(m => m.GoalSectionViewModel);
			
			bindingSet.Bind(this)
				.For(v => v.InvalidateMenu)
				.To(m => m.ShowBlockingLoader);
		}
		
		public bool InvalidateMenu
		{
			get => _invalidateMenu;
			set
			{
				_invalidateMenu = value;
				// Invalidating makes Android call OnPrepareOptionsMenu again, which shows or hides
				// the items according to ShowBlockingLoader.
				ActivityCompat.InvalidateOptionsMenu(Activity);
			}
		}

		public MvxViewModel HeaderViewModel {
			get => _headerViewModel;
			set
			{
				// Navigation happens only for a new, non-null instance, so binding the same view
				// model again does not open it twice. The call is posted to the view's queue
				// rather than run inside the binding update.
				if (value != null && !ReferenceEquals(_headerViewModel, value))
				{
					View.Post(() => Mvx.Resolve<IMvxNavigationService>().Navigate(value));
				}
				
				_headerViewModel = value;
			}
		}
		
		public bool IsAnimatedDrawablePlaying
		{
			get => _isAnimatedDrawablePlaying;
			set
			{
				_isAnimatedDrawablePlaying = value;
				SetAnimatedDrawablePlaying(_isAnimatedDrawablePlaying);
			}
		}

		public override async void OnStart()
		{
			base.OnStart();

			// The restore is awaited first, so the animation resumes only after any workout
			// restore navigation has been requested.
			await TryRestoreWorkoutsFromNotifications();
			SetAnimatedDrawablePlaying(IsAnimatedDrawablePlaying);
		}

		public override void OnStop()
		{
			base.OnStop();

			ViewModel.CancelBlockingDownload();
			
			if (IsAnimatedDrawablePlaying)
			{
				// Only the drawable stops. The property keeps its value, so OnStart can resume
				// playback.
				SetAnimatedDrawablePlaying(false);
			}
		}
		
		private void SetAnimatedDrawablePlaying(bool isNeedToPlay)
		{
			if (_animatedImageView.Drawable is AnimatedVectorDrawableCompat avd)
			{
				if (isNeedToPlay)
				{
					avd.Start();
				}
				else
				{
					avd.Stop();
				}
			}
		}
		
		private async System.Threading.Tasks.Task TryRestoreWorkoutsFromNotifications()
		{
			if (Mvx.TryResolve(out IWorkoutSessionService session))
			{
				Droid.Views.Training.Workouts.Services.HeartRateService hrService = session as Droid.Views.Training.Workouts.Services.HeartRateService;

				// A workout is restored only when the resolved session service is the heart-rate
				// service and its active session has not finished.
				if(hrService?.ActiveSessionController != null && !hrService.ActiveSessionController.IsFinished)
				{
					ZoneWorkoutSessionModel sessionModel = await hrService?.ActiveSessionController.GetSessionModel();

					// Sessions recorded without heart rate open the tracking screen that needs no
					// profile, passing an empty profile key. Other sessions pass the session
					// profile's key, which may be null.
					if (sessionModel.IsWithoutHeartRate)
					{
						CardioTrackingLauncherParameter parameter = new CardioTrackingLauncherParameter(sessionModel.DbData.WorkoutId, string.Empty, sessionModel.TrackRoute);
						await ViewModel.NavigationService.Navigate<CardioTrackingWithoutHRViewModel, CardioTrackingLauncherParameter>(parameter);
					}
					else
					{
						CardioTrackingLauncherParameter parameter = new CardioTrackingLauncherParameter(sessionModel.DbData.WorkoutId, sessionModel.Profile?.DBKey, sessionModel.TrackRoute);
						await ViewModel.NavigationService.Navigate<CardioTrackingTabViewModel, CardioTrackingLauncherParameter>(parameter);
					}
				}
			}
		}
		
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Resource.Id.profileMenuItem)
			{
				// Each handled item returns true even when its command is missing or cannot run,
				// so the tap never reaches the base class.
				if (ViewModel.ViewProfileCommand?.CanExecute() ?? false)
				{
					ViewModel.ViewProfileCommand.Execute();
				}
				return true;
			}
			if (item.ItemId == Resource.Id.feedbackMenuItem)
			{
				if (ViewModel.ViewFeedbackCommand != null && ViewModel.ViewFeedbackCommand.CanExecute())
				{
					ViewModel.ViewFeedbackCommand.Execute();
				}
				return true;
			}
			if (item.ItemId == Resource.Id.signOutMenuItem)
			{
				if (ViewModel.SignOutCommand != null && ViewModel.SignOutCommand.CanExecute())
				{
					ViewModel.SignOutCommand.Execute();
					// The goals fragment's cached toggle state is cleared only after sign-out has
					// actually been executed.
					HomeActiveGoalsFragment.ResetCachedToggleState();
				}
				return true;
			}
			
			return base.OnOptionsItemSelected(item);
		}
		
		
		public override void OnPrepareOptionsMenu(IMenu menu)
		{
			// Profile, feedback and sign out are hidden while the blocking loader is shown.
			bool isEnabled = !ViewModel.ShowBlockingLoader;
			 
			menu.FindItem(Resource.Id.profileMenuItem).SetVisible(isEnabled);
			menu.FindItem(Resource.Id.feedbackMenuItem).SetVisible(isEnabled);
			menu.FindItem(Resource.Id.signOutMenuItem).SetVisible(isEnabled);
			
			base.OnPrepareOptionsMenu(menu);
		}
		
		public override void OnDestroyView()
		{
			base.OnDestroyView();

			// Cleanup failures are logged at debug level and swallowed, so view destruction still
			// completes.
			try
			{
				if (_animatedImageView != null)
				{
					if (_animatedImageView.Drawable is AnimatedVectorDrawableCompat avd)
					{
						// Callbacks are cleared and the drawable's runtime peer is released before
						// the image view drops its reference to it.
						avd.ClearAnimationCallbacks();
						avd.UnregisterFromRuntime();
						avd.Dispose();
						
						_animatedImageView.SetImageDrawable(null); 
					}
				}

				ListPopupWindow popup = _adapter.PopupMenu;
				EnsurePopupWindowDissmissed(popup);
				popup?.SetOnItemClickListener(null);
			}
			catch (System.Exception e)
			{
				Logger.Debug(e.TraceMessage());
			}
		}

		private static void EnsurePopupWindowDissmissed(ListPopupWindow popup)
		{
			if (popup != null && popup.IsShowing)
			{
				popup.Dismiss();
			}
		}
	}
}
