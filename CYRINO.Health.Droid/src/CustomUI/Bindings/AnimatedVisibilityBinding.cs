/*
 * Binds a bool to a view's visibility. A true value on a view attached to a window is handed to
 * AnimationHelper.FadeIn with AnimationDuration. Every other case sets Visible or Gone at once,
 * without animation.
 */
using System;
using Android.Views;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using MvvmCross.Binding.Droid.Target;

namespace CYRINO.Health.Droid.CustomUI.Bindings
{
    public class AnimatedVisibilityBinding : MvxAndroidTargetBinding
    {
        private const int AnimationDuration = 200;

        public AnimatedVisibilityBinding(object target)
            : base(target)
        {
        }

        public override Type TargetType => typeof(bool);

        protected override void SetValueImpl(object target, object value)
        {
            if (!(target is View view))
            {
                return;
            }
            
            // The cast is unchecked, so a null or non-bool value throws here.
            var isVisible = (bool)value;
            // Cancels any animation still running on the view, so an earlier fade cannot finish
            // after this value is applied.
            view.ClearAnimation();
            if (view.IsAttachedToWindow && isVisible)
            {
                AnimationHelper.FadeIn(view, AnimationDuration);
                return;
            }

            // Gone, unlike Invisible, also removes the view from layout.
            view.Visibility = isVisible ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
