/*
 * A linear layout that grows open when made visible. Changing Visibility to Visible measures the
 * layout's natural height at its parent's width, forces its height to 1 pixel and animates
 * LayoutParameters.Height up to the measured value over 200 ms, requesting a layout on each frame.
 * Other visibility changes apply at once.
 */
using System;
using Android.Animation;
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace CYRINO.Health.Droid.Views.Training.Workouts.CustomUI
{
    [Register("lt.workout.droid.ui.ViewStateAnimatedLinearLayout")]
    public class ViewStateAnimatedLinearLayout : LinearLayout, ValueAnimator.IAnimatorUpdateListener
    {
        public ViewStateAnimatedLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ViewStateAnimatedLinearLayout(IntPtr ptr, Android.Runtime.JniHandleOwnership ownership) : base(ptr, ownership)
        {
        }

        public ViewStateAnimatedLinearLayout(Context context) : base(context)
        {
        }

        private void Expand(View view)
        {
            // An exact parent width with an unspecified height yields the height the content needs
            // at that width. The parent must be a View for this cast.
            var widthSpec = View.MeasureSpec.MakeMeasureSpec(((View)view.Parent).Width, MeasureSpecMode.Exactly);
            var heightSpec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            view.Measure(widthSpec, heightSpec);
            var height = view.MeasuredHeight;

            var animator = ValueAnimator.OfInt(1, height);
            animator.SetDuration(200);
            animator.AddUpdateListener(this);
            animator.Start();
        }

        public void OnAnimationUpdate(ValueAnimator animation)
        {
            // Each frame sets a fixed pixel height, so the layout ends at the measured height
            // rather than at a wrap-content setting.
            LayoutParameters.Height = (int)animation.AnimatedValue;
            RequestLayout();
        }

        public override ViewStates Visibility
        {
            get => base.Visibility;
            set
            {
                // Only an actual change to Visible animates; setting Visible again does nothing
                // extra.
                if (Visibility != value)
                {

                    if (value == ViewStates.Visible)
                    {
                        Expand(this);
                        // Set after Expand has measured and started the animator, so the first
                        // frame shows the layout collapsed rather than at its old height.
                        this.LayoutParameters.Height = 1;
                    }
                }
                base.Visibility = value;
            }
        }
    }
}
