/*
 * Slides a bottom bar out of view when a tracked view scrolls down and back in when it scrolls up,
 * following a fixed appearing behaviour. The constructor applies the behaviour at once. OnStart
 * and OnStop attach and detach a ViewScrollTracker; its direction events drive a 200 ms
 * translationY animation. ResetScrollView swaps the tracked view, and Dispose detaches the handler
 * and releases the animator.
 */
using System;
using Android.Animation;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Views.Animations;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using MvvmCross.Platform.Core;
using Object = Java.Lang.Object;

namespace CYRINO.Health.Droid.Infrastructure.Helpers.BottomBarHelper
{
    public class BottomBarChoreographer : IBottomBarChoreographer
    {
        private const int DurationInMs = 200;

        private static readonly AccelerateInterpolator Interpolator = new AccelerateInterpolator();

        private readonly BottomBarAppearingBehavior _behaviour;

        /// <summary>
        /// The last started animation; it is checked so that another animation does not start while
        /// it runs.
        /// </summary>
        private ObjectAnimator _animator;

        private bool _isVisible = true;

        public ViewScrollTracker ScrollTracker { get; } = new ViewScrollTracker();

        public BottomBarChoreographer(View bottomBar, ViewGroup scrollableViewGroup, BottomBarAppearingBehavior appiaringBehavior)
        {
            ScrollableView = scrollableViewGroup;
            BottomBar = bottomBar;
            _behaviour = appiaringBehavior;

            UpdateBottomBarVisibility();
        }

        public ViewGroup ScrollableView { get; private set; }

        /// <summary>
        /// Scroll tracking runs only for the two showing behaviours; Hide and HideWithAnimation
        /// leave the bar static.
        /// </summary>
        public bool IsBottomBarEnabled => _behaviour == BottomBarAppearingBehavior.Show ||
                                          _behaviour == BottomBarAppearingBehavior.ShowWithAnimation;

        public View BottomBar { get; }

        /// <summary>
        /// A negative direction asks whether content can scroll towards its top; with no scroll
        /// view, both are false.
        /// </summary>
        private bool CanScrollUp => ScrollableView?.CanScrollVertically(-1) ?? false;

        private bool CanScrollDown => ScrollableView?.CanScrollVertically(1) ?? false;

        /// <summary>
        /// Subscribes, then reapplies the behaviour, resetting the bar to its configured state.
        /// </summary>
        public void OnStart()
        {
            if (!IsBottomBarEnabled)
                return;

            SubscribeScrollChangeEvent();

            UpdateBottomBarVisibility();
        }

        public void OnStop()
        {
            if (!IsBottomBarEnabled)
                return;

            UnsubscribeScrollChangeEvent();
        }

        private void SubscribeScrollChangeEvent()
        {
            if (ScrollableView != null)
            {
                ScrollTracker.Subscribe(ScrollableView);
                ScrollTracker.ScrollDirectionChanged += OnScrollDirectionChanged;
            }
        }

        /// <summary>
        /// Only the tracker is unsubscribed; the direction handler stays attached to the tracker
        /// until Dispose removes it.
        /// </summary>
        private void UnsubscribeScrollChangeEvent()
        {
            if (ScrollableView != null)
                ScrollTracker.Unsubscribe();
        }

        private void OnScrollDirectionChanged(object sender, MvxValueEventArgs<ScrollDirection> mvxValueEventArgs)
        {
            // Scrolling up reveals the bar, and scrolling down hides it.
            switch (mvxValueEventArgs.Value)
            {
                case ScrollDirection.Up:
                    AnimateVisibility(true);
                    break;

                case ScrollDirection.Down:
                    AnimateVisibility(false);
                    break;

                case ScrollDirection.None:
                    // A stop brings the bar back only when the content cannot scroll either way,
                    // such as when it fits on screen.
                    if (!CanScrollUp && !CanScrollDown)
                        AnimateVisibility(true);
                    break;
            }
        }

        private void AnimateVisibility(bool isVisible)
        {
            try
            {
                if (IsNeedToPreventAnimation(isVisible))
                    return;

                // Hiding moves the bar down by its own height, so a 56 px bar ends at translationY
                // 56, just below its slot; showing returns it to 0.
                var transitionY = isVisible ? 0 : BottomBar.Height;

                // With only an end value, the animator starts from the bar's current translation,
                // so a reversal continues smoothly.
                _animator = ObjectAnimator.OfFloat(BottomBar, "translationY", transitionY);
                _animator.SetInterpolator(Interpolator);
                _animator.SetDuration(DurationInMs);
                _animator.Start();
                _isVisible = isVisible;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.TraceMessage());
            }
        }

        /// <summary>
        /// For an AppBarLayout, a running animation blocks only a repeat towards the same state, so
        /// a reversal starts at once; for other views, any running animation blocks.
        /// </summary>
        private bool IsNeedToPreventAnimation(bool isVisible)
        {
            var isRunning = _animator != null && _animator.IsRunning;
            if (ScrollableView is AppBarLayout)
                return isRunning && _isVisible == isVisible;

            return isRunning;
        }

        /// <summary>
        /// Order matters: stop tracking the old view, swap it in, reset the bar, then track the new
        /// view.
        /// </summary>
        public void ResetScrollView(ViewGroup scrollView)
        {
            UnsubscribeScrollChangeEvent();
            ScrollableView = scrollView;
            UpdateBottomBarVisibility();
            SubscribeScrollChangeEvent();
        }

        public void UpdateBottomBarVisibility()
        {
            ChangeVisibility(_behaviour);
        }

        /// <summary>
        /// Show and Hide set visibility directly without touching translation; HideWithAnimation
        /// only slides the bar and leaves its visibility as it was.
        /// </summary>
        public void ChangeVisibility(BottomBarAppearingBehavior behavior)
        {
            switch (behavior)
            {
                case BottomBarAppearingBehavior.Show:
                    BottomBar.Visibility = ViewStates.Visible;
                    break;

                case BottomBarAppearingBehavior.Hide:
                    BottomBar.Visibility = ViewStates.Gone;
                    break;

                case BottomBarAppearingBehavior.ShowWithAnimation:
                    BottomBar.Visibility = ViewStates.Visible;
                    AnimateVisibility(true);
                    break;

                case BottomBarAppearingBehavior.HideWithAnimation:
                    AnimateVisibility(false);
                    break;
            }
        }

        /// <summary>
        /// Failures while releasing are logged at debug level and swallowed, so disposal never
        /// throws.
        /// </summary>
        public void Dispose()
        {
            try
            {
                UnsubscribeScrollChangeEvent();
                ScrollTracker.ScrollDirectionChanged -= OnScrollDirectionChanged;
                _animator?.RemoveAllListeners();
                _animator?.Dispose();
                _animator = null;
            }
            catch (Exception ex)
            {
                Logger.Debug(ex.TraceMessage());
            }
        }
    }
}
