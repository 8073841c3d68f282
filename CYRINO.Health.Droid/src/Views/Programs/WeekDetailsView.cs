/*
 * Shows an editable week of daily tasks with a weekly progress text, and scrolls the list toward
 * the task being voted on. Between OnStart and OnStop it holds weak subscriptions to two
 * properties. A change to WeeklyProgress replays the progress text animation, and a change to
 * DialogPosition scrolls the list. OnResume also scrolls when IsVoiting is set. The enter
 * transition hides the progress text and close icon, and the end of the transition animates both
 * in together.
 */
using Android.Animation;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Transitions;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.ViewModels.ListItems;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Programs.Abstractions;
using CYRINO.Health.Droid.Views.Programs.Adapters.WeekDetails;
using CYRINO.Health.Droid.Views.Programs.ItemTemplateSelector;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform.WeakSubscription;
using System;
using System.ComponentModel;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;

namespace CYRINO.Health.Droid.Views.Programs
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.root_frame, true, Resource.Animation.slide_in_top_to_bottom, Resource.Animation.slide_out_top_to_bottom, Resource.Animation.slide_in_top_to_bottom, Resource.Animation.slide_out_top_to_bottom)]
    [Register("lt.program.droid.views.WeekDetailsView")]
    public class WeekDetailsView : BaseWeekDetailsView<WeekDetailsViewModel>
    {
        /// <summary>
        /// This 200 ms value is the duration of the progress text fade-and-slide animation.
        /// </summary>
        private const int CloseIconAnimationDuration = 200;

        /// <summary>
        /// Disposing a token ends its subscription. Both tokens are only set between OnStart and
        /// OnStop.
        /// </summary>
        private IDisposable _token;
        private IDisposable _positionChangeToken;
        protected override int FragmentLayoutId { get; } = Resource.Layout.View_Week_Details;

        protected override void OnSetupRecyclerView(MvxRecyclerViewX recycler)
        {
            recycler.ItemTemplateSelector = new DailyTaskItemTemplateSelector();
            recycler.SetLayoutManager(new LinearLayoutManager(Activity));
            recycler.Adapter = new WeekDetailsRecyclerAdapter(BindingContext);
            recycler.HasFixedSize = true;
        }

        public override void OnTransitionStart(Transition transition)
        {
            ProgressText.Visibility = ViewStates.Invisible;
            // Alpha is also set to 0, so the text stays unseen after it is made visible, until the
            // fade raises it.
            ProgressText.Alpha = 0;
            CloseIconView.Visibility = ViewStates.Invisible;
        }

        public override void OnTransitionEnd(Transition transition)
        {
            CloseIconView.Visibility = ViewStates.Visible;
            ProgressText.Visibility = ViewStates.Visible;

            var animator = new AnimatorSet();
            // Both animations start at the same moment; the close-icon animator comes from the
            // base class.
            animator.Play(GetCloseIconInAnimator()).With(GetTotalTaskAnimator());
            animator.Start();

            base.OnTransitionEnd(transition);
        }

        public override void OnResume()
        {
            base.OnResume();
            if (ViewModel.IsVoiting)
            {
                ScrollToVoteElement();
            }
        }

        public override void OnStart()
        {
            base.OnStart();
            // Each OnStart subscription is matched by disposal in OnStop, so a restart does not
            // leave an earlier subscription alive.
            Subscribe();
        }

        public override void OnStop()
        {
            base.OnStop();
            Unsubscribe();
        }

        private void Subscribe()
        {
            // The returned tokens must be kept, because disposing them is what ends the weak
            // subscriptions.
            _token = ViewModel.WeakSubscribe(() => ViewModel.WeeklyProgress, OnTotalTaskChange);
            _positionChangeToken = ViewModel.WeakSubscribe(() => ViewModel.DialogPosition, PositionChange);
        }

        private void Unsubscribe()
        {
            _token?.Dispose();
            _positionChangeToken?.Dispose();
            // Setting the tokens to null means a second Unsubscribe call does nothing.
            _token = null;
            _positionChangeToken = null;
        }

        private void PositionChange(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ScrollToVoteElement();
        }

        private void ScrollToVoteElement()
        {
            // Post defers the scroll until work already queued on the UI thread, such as a pending
            // layout pass, has run.
            Recycler.Post(() =>
            {
                // The target is one row past the dialog position unless that index exceeds the
                // task count. With 5 tasks, DialogPosition 2 scrolls to 3. DialogPosition 5 gives
                // 6, which is over 5, so the list scrolls to 5.
                var index = ViewModel.DialogPosition + 1;
                var position = index > ViewModel.Tasks.Count ? ViewModel.DialogPosition : index;
                Recycler.SmoothScrollToPosition(position);
            });
        }

        private void OnTotalTaskChange(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // A new animator is built on each change, so every WeeklyProgress update replays the
            // whole fade-and-slide.
            GetTotalTaskAnimator().Start();
        }

        private Animator GetTotalTaskAnimator()
        {
            // The text starts a third of its height above its resting place. A 60 px tall text
            // starts at -20 and slides down to 0 while fading from 0 to 1.
            var translationYProp = ObjectAnimator.OfFloat(ProgressText, "translationY", -ProgressText.Height / 3f, 0);
            var alphaProp = ObjectAnimator.OfFloat(ProgressText, "alpha", 0, 1);
            var animatorSet = new AnimatorSet();
            animatorSet.PlayTogether(alphaProp, translationYProp);
            animatorSet.SetInterpolator(AccelerateInterpolator);
            animatorSet.SetDuration(CloseIconAnimationDuration);

            return animatorSet;
        }
    }

}
