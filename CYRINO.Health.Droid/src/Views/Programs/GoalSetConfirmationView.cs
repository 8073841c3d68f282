/*
 * Shows a goal-set confirmation dialog that starts the image's animated drawable and then replays
 * an animation-list drawable over and over. After the view is created, the existing drawable
 * starts, and 1100 ms later a loop begins that reschedules itself every 600 ms to reload the
 * animation list and start it again. The initial delayed action and the loop share one counter,
 * and the loop ends once it reaches AnimationRepeatCount or when the image has no drawable.
 */
using System;

using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;

using CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters;
using CYRINO.Health.Droid.CustomUI.Controls.ImageView;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Dialogs;

namespace CYRINO.Health.Droid.Views.Programs
{
    [MvxDialogFragmentX]
    public class GoalSetConfirmationView : BaseInterrupterDialogView<GoalSetConfirmationViewModel>
    {
        private ImageViewX _imageView;
        /// <summary>
        /// This is the cap for _animationRepeatIndex. The first delayed action and every pass of
        /// the loop both increment the counter, and no pass starts once it has reached 75.
        /// </summary>
        private const int AnimationRepeatCount = 75;
        private int _animationRepeatIndex;

        protected override int LayoutId { get; } = Resource.Layout.DialogOnboardingSetGoalsFeedback;

        public GoalSetConfirmationView()
        {
        }

        public GoalSetConfirmationView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
            transfer)
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            // Reset on each view creation, so a recreated dialog counts its repetitions from zero.
            _animationRepeatIndex = 0;
            _imageView = view.FindViewById<ImageViewX>(Resource.Id.DialogOnboardingSetGoalsFeedback_Image);
            _imageView.DrawingCacheEnabled = false;
            Drawable drawable = _imageView?.Drawable;
            // The cast reaches the Java Animatable interface, and the null checks skip starting
            // when there is no drawable.
            drawable?.JavaCast<IAnimatable>()?.Start();
            _imageView.PostDelayed(() =>
            {
                StartAnimationWithRepetition();
                _animationRepeatIndex++;
            }, 1100);
            return view;
        }

        private void StartAnimationWithRepetition()
        {
            if (_animationRepeatIndex >= AnimationRepeatCount)
            {
                return;
            }

            _animationRepeatIndex++;
            if (_imageView?.Drawable == null)
            {
                return;
            }

            // The current drawable is disposed before the animation list is loaded from the
            // resource again and started.
            _imageView?.Drawable.Dispose();
            _imageView.SetImageResource(Resource.Drawable.onboarding_set_goals_feedback_animation_list);
            Drawable drawable = _imageView?.Drawable;
            drawable?.JavaCast<IAnimatable>()?.Start();
            // This reschedules the method every 600 ms, and only the two early returns at the top
            // end the loop.
            _imageView.PostDelayed(StartAnimationWithRepetition, 600);
        }
    }
}
