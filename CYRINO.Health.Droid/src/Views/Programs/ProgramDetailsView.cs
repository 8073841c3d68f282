/*
 * Shows a program's details page with an inline video player that starts when the overlay image is
 * tapped, and hands the start-program and back actions to the view model. Bindings tie the
 * visibility of the image frame, play overlay, loading spinner and video views to the view model's
 * IsVideoPlaying flag, so setting that flag swaps between the still image and the player. Player,
 * image and button events are attached in OnStart and detached in OnStop. OnPause and OnResume
 * pause the player and later seek back to the position it last reported into the view model.
 * Rotation is allowed once a video is prepared, landscape resizes the player to fill the screen,
 * and stopping playback forces portrait again.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using FFImageLoading.Views;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramDetails;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.ImageView;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Converters;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using BottomBarHelper = CYRINO.Health.Droid.Infrastructure.Helpers.BottomBarHelper;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Mobile.Util;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform.Core;

namespace CYRINO.Health.Droid.Views.Programs
{
	[MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.FrameMainContent, true, Resource.Animation.enter_from_right, Resource.Animation.exit_to_left, Resource.Animation.enter_from_right, Resource.Animation.exit_to_left)]
	[Register("lt.program.droid.views.ProgramDetailsView")]
	public class ProgramDetailsView : BaseBackNavigationFragment<ProgramDetailsViewModel>
	{
		private VideoViewX _videoPlayer;
		private RelativeLayout _videoViewContainer;
		/// <summary>
		/// Created on each Prepared event and anchored to the player, so it stays null until a
		/// video is first prepared, which is why ScrollDirectionChanged checks for null.
		/// </summary>
		private MediaController _mediaController;
		/// <summary>
		/// Set when playback is stopped or ends and cleared on start or prepare;
		/// OnConfigurationChanged reads it to choose the player height.
		/// </summary>
		private bool _isCompleted;
		private ButtonX _button;
		/// <summary>
		/// Backing field for the bound VideoUrl property.
		/// </summary>
		private string _videoUrl;
		private View _view;
		private ProgressBar _progressBar;
		private ProgressBar _progressFrameBar;
		private LinearLayout _videoDescriptionContainer;
		private NestedScrollView _scroll;
		private ImageViewX _imageOverlay;
		private MvxImageLoadingViewX _image;
		private FrameLayout _frame;

		protected override int FragmentLayoutId => Resource.Layout.UserProgram;
		protected override int? ScrollingViewGroupId => Resource.Id.scroll;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The base call inflates FragmentLayoutId, and every lookup below searches the view it
			// returns, so they must come after it.
			_view = base.OnCreateView(inflater, container, savedInstanceState);

			_videoPlayer = _view.FindViewById<VideoViewX>(Resource.Id.vwVideoPlayer);
			_videoViewContainer = _view.FindViewById<RelativeLayout>(Resource.Id.rlVideoViewContainer);
			_imageOverlay = _view.FindViewById<ImageViewX>(Resource.Id.fabStartTrainingProgram);
			_image = _view.FindViewById<MvxImageLoadingViewX>(Resource.Id.ivProgramImage);
			_button = _view.FindViewById<ButtonX>(Resource.Id.btnStart);
			_progressBar = _view.FindViewById<ProgressBar>(Resource.Id.pbVideoLoading);
			_progressFrameBar = _view.FindViewById<ProgressBar>(Resource.Id.pbProgramImageLoad);
			_frame = _view.FindViewById<FrameLayout>(Resource.Id.flProgramImage);
			_videoDescriptionContainer = _view.FindViewById<LinearLayout>(Resource.Id.llProgramDescriptionContainer);
			_scroll = _view.FindViewById<NestedScrollView>(Resource.Id.scroll);

			return _view;
		}

		protected override void OnBindViewModel(MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<BaseHealthFragment<ProgramDetailsViewModel>, ProgramDetailsViewModel> bindingSet)
		{
			// The view model's VideoUrl flows into this fragment's VideoUrl property, whose setter
			// loads the URI into the player.
			bindingSet.Bind(this)
				.To(vm => vm.VideoUrl)
				.For(v => v.VideoUrl);

			// The image frame and play overlay show only while no video plays; the spinner, video
			// container and player show only while one plays.
			bindingSet.Bind(_frame)
			          .For(c => c.Visibility)
			          .To(vm => vm.IsVideoPlaying)
			          .WithConversion(new InverseBooleanVisibilityConverter());

			bindingSet.Bind(_imageOverlay)
			          .For(c => c.Visibility)
			          .To(vm => vm.IsVideoPlaying)
			          .WithConversion(new InverseBooleanVisibilityConverter());

			bindingSet.Bind(_progressBar)
			          .For(c => c.Visibility)
			          .To(vm => vm.IsVideoPlaying)
			          .WithConversion(new BooleanVisibilityConverter());

			bindingSet.Bind(_videoViewContainer)
			          .For(c => c.Visibility)
			          .To(vm => vm.IsVideoPlaying)
			          .WithConversion(new BooleanVisibilityConverter());

			bindingSet.Bind(_videoPlayer)
			          .For(c => c.Visibility)
			          .To(vm => vm.IsVideoPlaying)
			          .WithConversion(new BooleanVisibilityConverter());
		}

		public override void OnStart()
		{
			base.OnStart();
			// Each handler attached here is detached in OnStop; a subscription added here without
			// a matching removal there would stack a duplicate handler on every restart.
			_image.IsLoadingChanged += ImageOnIsLoadingChanged;
			_imageOverlay.Click += StartVideoButtonOnClick;
			_videoPlayer.Prepared += VideoPlayerOnPrepared;
			_videoPlayer.Error += VideoPlayerOnError;
			_videoPlayer.Completion += VideoPlayerOnCompletion;
			_videoPlayer.OnPaused += VideoPlayerOnPaused;
			_videoPlayer.OnResumed += VideoPlayerOnResumed;
			_videoPlayer.OnPositionChanged += VideoPlayerOnPositionChanged;
			_button.Click += StartRegisterClick;

			// Registers the scroll view so bottom-bar scroll tracking and ScrollDirectionChanged
			// follow this page's scrolling.
			BottomBarChoreographer.ScrollTracker.Subscribe(_scroll);
			BottomBarChoreographer.ScrollTracker.ScrollDirectionChanged += ScrollDirectionChanged;
		}

		private void ImageOnIsLoadingChanged(object sender, EventArgs eventArgs)
		{
			// The image spinner is hidden once loading finishes and nothing here shows it again.
			if(!_image.IsLoading)
			{
				_progressFrameBar.Visibility = ViewStates.Gone;
			}
		}

		public override void OnStop()
		{
			base.OnStop();
			_image.IsLoadingChanged -= ImageOnIsLoadingChanged;
			_imageOverlay.Click -= StartVideoButtonOnClick;
			_videoPlayer.Prepared -= VideoPlayerOnPrepared;
			_videoPlayer.Error -= VideoPlayerOnError;
			_videoPlayer.Completion -= VideoPlayerOnCompletion;
			_videoPlayer.OnPaused -= VideoPlayerOnPaused;
			_videoPlayer.OnResumed -= VideoPlayerOnResumed;
			_videoPlayer.OnPositionChanged -= VideoPlayerOnPositionChanged;
			_button.Click -= StartRegisterClick;

			BottomBarChoreographer.ScrollTracker.Unsubscribe();
			BottomBarChoreographer.ScrollTracker.ScrollDirectionChanged -= ScrollDirectionChanged;
		}

		public override void OnResume()
		{
			base.OnResume();

			// Resumes only when the view model still records a playing video, for example after
			// the app returns from the background.
			if(ViewModel.IsVideoPlaying)
			{
				ResumePlaying();
			}
		}

		public override void OnPause()
		{
			base.OnPause();
			PausePlaying();
		}

		private void ScrollDirectionChanged(object sender, MvxValueEventArgs<ScrollDirection> e)
		{
			ScrollDirection direction = e.Value;
			// A vertical scroll in either direction hides an open media controller; any other
			// value falls through without effect.
			switch(direction)
			{
				case ScrollDirection.Up:
				case ScrollDirection.Down:
				{
					if(_mediaController != null && _mediaController.IsShowing)
					{
						_mediaController.Hide();
					}
					return;
				}
			}
		}

		private void StartVideoButtonOnClick(object sender, EventArgs eventArgs)
		{
			_isCompleted = false;
			// 202 dp is the inline player height, converted to pixels because layout params take
			// pixels.
			int height = (int)DimensionHelper.DpToPixels(202);
			_videoPlayer.LayoutParameters.Height = height;
			_videoPlayer.RequestLayout();
			// Setting IsVideoPlaying flips the bound visibilities before Start, so the player is
			// visible when playback begins.
			ViewModel.IsVideoPlaying = true;
			_videoPlayer.Start();
		}

		private void VideoPlayerOnPrepared(object sender, EventArgs eventArgs)
		{
			_isCompleted = false;
			// Rotation is unlocked only once a video is prepared, letting the user turn to
			// landscape fullscreen.
			Activity.RequestedOrientation = ScreenOrientation.User;
			_mediaController = new MediaController(Context);
			_mediaController.SetAnchorView(_videoPlayer);
			_videoPlayer.SetMediaController(_mediaController);

			// The spinner was shown by the binding when IsVideoPlaying became true; it is hidden
			// here once the video is ready.
			_progressBar.Visibility = ViewStates.Gone;
		}

		private void VideoPlayerOnError(object sender, MediaPlayer.ErrorEventArgs errorEventArgs)
		{
			Toast.MakeText(Context, "Load video failed", ToastLength.Short).Show();
			StopPlaybackAndRestoreOrientation();
		}

		private void VideoPlayerOnCompletion(object sender, EventArgs eventArgs)
		{
			StopPlaybackAndRestoreOrientation();
			// The view model is notified only after playback has stopped and IsVideoPlaying has
			// been reset to false.
			ViewModel.VideoEnded();
		}

		private void StartRegisterClick(object sender, EventArgs eventArgs)
		{
			// Only free, purchased or enrolled programs start from this button; any other status
			// leaves the click without effect.
			switch(ViewModel.CurrentUserState)
			{
				case Core.Modules.Programs.Enums.ProgramStatus.Free:
				case Core.Modules.Programs.Enums.ProgramStatus.Purchased:
				case Core.Modules.Programs.Enums.ProgramStatus.Enrolled:
				{
					StopPlaybackAndRestoreOrientation();
					ViewModel.StartProgramCommand.Execute();
					return;
				}
			}
		}

		public string VideoUrl
		{
			get => _videoUrl;
			set
			{
				_videoUrl = value;

				// A null or empty URL is stored but not loaded, so the player keeps whatever
				// source it already had.
				if(!string.IsNullOrEmpty(_videoUrl))
				{
					_videoPlayer.SetVideoURI(Android.Net.Uri.Parse(_videoUrl));
				}
			}
		}

		public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
		{
			// Orientation values other than portrait and landscape skip this switch but still run
			// the resizing steps below.
			switch(newConfig.Orientation)
			{
				case Android.Content.Res.Orientation.Portrait:
					Toolbar.Visibility = ViewStates.Visible;
					Activity.Window.ClearFlags(WindowManagerFlags.Fullscreen);
					_videoViewContainer.LayoutParameters.Height = ViewGroup.LayoutParams.WrapContent;
					BottomBarChoreographer.ChangeVisibility(BottomBarHelper.BottomBarAppearingBehavior.ShowWithAnimation);
					_videoDescriptionContainer.Visibility = ViewStates.Visible;
					break;
				case Android.Content.Res.Orientation.Landscape:
					Toolbar.Visibility = ViewStates.Gone;
					Activity.Window.AddFlags(WindowManagerFlags.Fullscreen);
					// In landscape the container takes the full display height so the video fills
					// the screen.
					_videoViewContainer.LayoutParameters.Height = Resources.DisplayMetrics.HeightPixels;
					BottomBarChoreographer.ChangeVisibility(BottomBarHelper.BottomBarAppearingBehavior.HideWithAnimation);
					_videoDescriptionContainer.Visibility = ViewStates.Gone;
					break;
			}

			_videoViewContainer.RequestLayout();

			try
			{
				// With ScaledDensity 2.0 the portrait height is 404 px; once playback has stopped
				// the player returns to that height, otherwise it takes the full display height,
				// even after rotating back to portrait.
				int portraitViewHeight = (int)(Resources.DisplayMetrics.ScaledDensity * 202);
				int landscapeViewHeight = Resources.DisplayMetrics.HeightPixels;
				_videoPlayer.LayoutParameters.Height = _isCompleted ? portraitViewHeight : landscapeViewHeight;
			}
			catch(Exception ex)
			{
				// The error is only logged, so the base call below still runs.
				Logger.Error($"OnConfigurationChanged {ex.Message}");
			}

			base.OnConfigurationChanged(newConfig);
		}

		public override Task<bool> OnBackPressed()
		{
			// While a video plays, Back stops it and reports the press as handled without
			// navigating; a second press reaches the view model.
			if(_videoPlayer.IsPlaying || ViewModel.IsVideoPlaying)
			{
				StopPlaybackAndRestoreOrientation();
				return Task.FromResult(true);
			}

			return ViewModel.OnBackPressed();
		}

		private void StopPlaybackAndRestoreOrientation()
		{
			// Marks playback as finished so a later rotation uses the portrait height.
			_isCompleted = true;
			_videoPlayer?.StopPlayback();
			Activity.RequestedOrientation = ScreenOrientation.Portrait;
			ViewModel.IsVideoPlaying = false;
		}

		public override void OnDestroy()
		{
			try
			{
				// Forces portrait and releases the player and controller, nulling both; any
				// exception is logged at debug level and the base call still runs.
				Activity.RequestedOrientation = ScreenOrientation.Portrait;

				_videoPlayer?.StopPlayback();
				_videoPlayer?.Dispose();
				_videoPlayer = null;

				_mediaController?.Dispose();
				_mediaController = null;
			}
			catch(Exception ex)
			{
				Logger.Debug(ex.TraceMessage());
			}

			base.OnDestroy();
		}

		private void ResumePlaying()
		{
			var position = ViewModel.CurrentPosition;
			// A position of 0 is treated as nothing to resume, so the player is left unstarted.
			if(position != 0)
			{
				_videoPlayer.SeekTo(position);
				_videoPlayer.Start();
			}
		}

		private void PausePlaying()
		{
			_videoPlayer.Pause();
		}

		private void VideoPlayerOnPositionChanged(object sender, MvxValueEventArgs<int> positionEventArgs)
		{
			// Keeps the view model's position current so OnResume can seek back to it.
			ViewModel.CurrentPosition = positionEventArgs.Value;
		}

		private void VideoPlayerOnResumed(object sender, EventArgs eventArgs)
		{
			// Unspecified lets the system pick the orientation while the video plays.
			Activity.RequestedOrientation = ScreenOrientation.Unspecified;
		}

		private void VideoPlayerOnPaused(object sender, MvxValueEventArgs<int> positionEventArgs)
		{
			// Saves where playback paused for a later resume, then locks the screen back to
			// portrait.
			ViewModel.CurrentPosition = positionEventArgs.Value;
			Activity.RequestedOrientation = ScreenOrientation.Portrait;
		}
	}
}
