/*
 * Expands and collapses views by animating their layout height, and builds ready-made scale and
 * alpha animations for sliding and fading. The nested SlideAnimation measures the view's height
 * once when it is built. On each frame it sets LayoutParameters.Height to a fraction of that
 * height and requests a new layout. Expand and Collapse give it a duration and start it on the
 * view. The orientation overloads hand off to the SlideAnimation type in the Infrastructure
 * namespace. FadeIn skips views that are already visible, and DelayToPlayAnimation clears the
 * pressed state before an optional short wait.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Views.Animations;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class AnimationHelper
    {
        public class SlideAnimation : Animation
        {
            /// <summary>
            /// Natural height measured once in the constructor; content that changes later does not
            /// alter the height this animation grows to or shrinks from.
            /// </summary>
            private readonly int _height;
            private readonly View _view;
            private readonly SlideAction _slideActionType;

            public SlideAnimation(View view, SlideAction slideActionType)
            {
                _view = view;
                // The measured height taken here is the full height that both expand and collapse
                // scale between, so building the animation costs one measure pass.
                _view.Measure(WindowManagerLayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                _height = _view.MeasuredHeight;
                _slideActionType = slideActionType;
            }

            protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
            {
                var layoutParameters = _view.LayoutParameters;
                // Only the last frame has interpolatedTime exactly 1, and that frame sets the end
                // state instead of a scaled height.
                var isEndAction = interpolatedTime == 1;
                switch (_slideActionType)
                {
                    case SlideAction.Expand:
                        _view.Visibility = ViewStates.Visible;
                        // Example: with _height 200 at interpolatedTime 0.25 the height is 50 px.
                        // On the final frame the height becomes wrap-content, so the view can
                        // follow later content changes.
                        layoutParameters.Height = isEndAction ? WindowManagerLayoutParams.WrapContent : (int) (_height * interpolatedTime);
                        _view.LayoutParameters = layoutParameters;
                        break;
                    case SlideAction.Collapse:
                        // Collapse ends by hiding the view (Gone) rather than setting height 0, so
                        // the layout height keeps its last scaled value. Example: _height 200 at
                        // 0.75 gives 200 - 150 = 50 px.
                        if (isEndAction)
                        {
                            _view.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            layoutParameters.Height = _height - (int) (_height * interpolatedTime);
                            _view.LayoutParameters = layoutParameters;
                        }
                        break;
                    default:
                        // SlideAction.None, or any other value, throws on the first animated
                        // frame.
                        throw new ArgumentOutOfRangeException();
                }

                _view.RequestLayout();
            }

            /// <summary>
            /// Returning true tells the animation framework that this animation changes the view's
            /// bounds and not just how it is drawn.
            /// </summary>
            public override bool WillChangeBounds()
            {
                return true;
            }
        }
        public enum SlideAction
        {
            None,
            Expand,
            Collapse
        }

        public enum SlideOrientation
        {
            Vertical,
            Horizontal
        }

        /// <summary>
        /// Scales Y from 0 to 1 around the default top-left pivot, so content seems to grow
        /// downward. FillAfter keeps the final transform after it ends, but the layout space never
        /// changes.
        /// </summary>
        public static ScaleAnimation CreateSlideDownAnimation(int duration)
        {
            return new ScaleAnimation(1, 1, 0, 1)
            {
                Duration = duration,
                FillAfter = true
            };
        }

        /// <summary>
        /// Shrinks Y from 1 to 0 toward the top edge. FillAfter keeps the view drawn collapsed
        /// while it still takes its layout space.
        /// </summary>
        public static ScaleAnimation CreateSlideUpAnimation(int duration)
        {
            return new ScaleAnimation(1, 1, 1, 0)
            {
                Duration = duration,
                FillAfter = true
            };
        }

        public static AlphaAnimation CreateFadeInAnimation(int duration = 300)
        {
            return new AlphaAnimation(0f, 1f)
            {
                Duration = duration
            };
        }

        public static AlphaAnimation CreateFadeOutAnimation(int duration = 300)
        {
            return new AlphaAnimation(1f, 0f)
            {
                Duration = duration
            };
        }

        /// <summary>
        /// Starting at 1 px and visible makes the first frame grow from almost nothing instead of
        /// flashing at full size. The target height is measured again inside SlideAnimation's
        /// constructor.
        /// </summary>
        public static void Expand(this View v, int duration = 300)
        {
            v.Measure(WindowManagerLayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent);
            v.LayoutParameters.Height = 1;
            v.Visibility = ViewStates.Visible;
            var a = new SlideAnimation(v, SlideAction.Expand) {Duration = duration};
            v.StartAnimation(a);
        }

        public static void Collapse(this View v, int duration = 300)
        {
            var a = new SlideAnimation(v, SlideAction.Collapse) {Duration = duration};
            v.StartAnimation(a);
        }

        public static Animation CreateSlideAnimation(View v, SlideAction action)
        {
            return new SlideAnimation(v, action);
        }

        /// <summary>
        /// These orientation overloads call the Infrastructure.SlideAnimation type, not the nested
        /// class above.
        /// </summary>
        public static void Expand(this View v, SlideOrientation orientation, int duration = 300)
        {
            Infrastructure.SlideAnimation.Expand(v, orientation, duration);
        }

        public static void Collapse(this View v, SlideOrientation orientation, int duration = 300)
        {
            Infrastructure.SlideAnimation.Collapse(v, orientation, duration);
        }

        /// <summary>
        /// Views that are already visible are not faded again. ClearAnimation stops any running
        /// animation, such as a fade-out, before the fade-in starts.
        /// </summary>
        public static void FadeIn(this View v, int duration = 300)
        {
            if (v.Visibility == ViewStates.Visible)
            {
                return;
            }
            v.ClearAnimation();
            var a = CreateFadeInAnimation(duration);
            v.Visibility = ViewStates.Visible;
            v.StartAnimation(a);
        }

        /// <summary>
        /// Clears the pressed state. On Lollipop (API 21) and later, callers that await this go on
        /// only after 50 ms; on older versions the task completes at once.
        /// </summary>
        public static async Task DelayToPlayAnimation(this View view)
        {
            view.Pressed = false;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                await Task.Delay(50);
            }
        }
    }
}
