/*
 * Expands a view from zero to its measured size, or collapses it back to zero, along one axis by
 * rewriting its layout height or width on each animation frame. The full size is measured once at
 * construction, so content changes after that are not picked up.
 */
using System;
using Android.Views;
using Android.Views.Animations;
using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.Infrastructure
{
    public class SlideAnimation : Animation
    {
        private readonly View _targetView;
        private readonly AnimationHelper.SlideAction _action;
        private readonly AnimationHelper.SlideOrientation _orientation;
        private readonly int _maxSize;

        public SlideAnimation(View view, AnimationHelper.SlideAction action, AnimationHelper.SlideOrientation orientation)
        {
            _targetView = view;
            _action = action;
            _orientation = orientation;
            _maxSize = GetMeasuredSize();
        }

        public static void Expand(View v, AnimationHelper.SlideOrientation orientation, int duration)
        {
            // MakeVisible sets the animated dimension to 1 and shows the view before the animation
            // starts, so the view is already visible and nearly empty when growth begins.
            var a = new SlideAnimation(v, AnimationHelper.SlideAction.Expand, orientation) {Duration = duration};
            a.MakeVisible();
            v.StartAnimation(a);
        }

        public static void Collapse(View v, AnimationHelper.SlideOrientation orientation, int duration)
        {
            var animation = new SlideAnimation(v, AnimationHelper.SlideAction.Collapse, orientation) {Duration = duration};
            v.StartAnimation(animation);
            // The view is set to Gone only when the animation ends, so it still takes up space
            // while it shrinks.
            animation.AnimationEnd += (sender, args) => { animation.MakeGone(); };
        }

        /// <summary>
        /// Tells the framework this animation changes the view's bounds, since it resizes the view
        /// through its layout parameters.
        /// </summary>
        public override bool WillChangeBounds()
        {
            return true;
        }

        public void MakeVisible()
        {
            ModifySize(_targetView.LayoutParameters, 1);
            _targetView.Visibility = ViewStates.Visible;
        }

        public void MakeGone()
        {
            _targetView.Visibility = ViewStates.Gone;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            var size = GetCurrentSize(interpolatedTime);
            var lParams = _targetView.LayoutParameters;
            ModifySize(lParams, size);
            // Assigning the layout parameters back is what makes the view lay itself out again at
            // the new size.
            _targetView.LayoutParameters = lParams;
        }

        /// <summary>
        /// Linear in interpolated time: with a measured size of 300 and a time of 0.4, expand gives
        /// 120 and collapse gives 300 - 120 = 180.
        /// </summary>
        private int GetCurrentSize(float interpolatedTime)
        {
            switch (_action)
            {
                case AnimationHelper.SlideAction.Expand:
                    return (int) (_maxSize * interpolatedTime);
                case AnimationHelper.SlideAction.Collapse:
                    return _maxSize - (int) (_maxSize * interpolatedTime);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ModifySize(ViewGroup.LayoutParams lParams, int size)
        {
            // An orientation other than the two listed leaves the layout parameters unchanged,
            // while GetMeasuredSize throws for it in the constructor.
            switch (_orientation)
            {
                case AnimationHelper.SlideOrientation.Vertical:
                    lParams.Height = size;
                    break;
                case AnimationHelper.SlideOrientation.Horizontal:
                    lParams.Width = size;
                    break;
            }
        }

        private int GetMeasuredSize()
        {
            switch (_orientation)
            {
                case AnimationHelper.SlideOrientation.Vertical:
                    // Measures under AtMost constraints and reads only the size along the animated
                    // axis.
                    _targetView.Measure(
                        View.MeasureSpec.MakeMeasureSpec(ViewGroup.LayoutParams.MatchParent, MeasureSpecMode.AtMost),
                        View.MeasureSpec.MakeMeasureSpec(ViewGroup.LayoutParams.WrapContent, MeasureSpecMode.AtMost));
                    return _targetView.MeasuredHeight;
                case AnimationHelper.SlideOrientation.Horizontal:
                    _targetView.Measure(
                        View.MeasureSpec.MakeMeasureSpec(ViewGroup.LayoutParams.WrapContent, MeasureSpecMode.AtMost),
                        View.MeasureSpec.MakeMeasureSpec(ViewGroup.LayoutParams.MatchParent, MeasureSpecMode.AtMost));
                    return _targetView.MeasuredWidth;
            }

            throw new ArgumentOutOfRangeException();
        }
    }
}
