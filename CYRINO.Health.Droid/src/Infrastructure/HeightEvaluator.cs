/*
 * Resizes a view's height on every animation frame as a side effect of interpolation.
 */
using Android.Animation;
using Android.Views;
using Java.Lang;

namespace CYRINO.Health.Droid.Infrastructure
{
    public class HeightEvaluator : IntEvaluator
    {
        private readonly View _view;

        public HeightEvaluator(View view)

        {
            _view = view;
        }

        public override Integer Evaluate(float fraction, Integer startValue, Integer endValue)
        {
            // The base evaluator interpolates linearly: start 0, end 200 and fraction 0.25 give
            // 50, which becomes the view's height.
            var animatedValue = base.Evaluate(fraction, startValue, endValue);

            _view.LayoutParameters.Height = (int) animatedValue;
            _view.RequestLayout();
            return animatedValue;
        }
    }
}
