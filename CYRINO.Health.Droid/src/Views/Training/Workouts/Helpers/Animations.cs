/*
 * Static helpers for short touch feedback on views. A background TransitionDrawable is played
 * forward and back, with a command run between the two halves. Views fade out or in over 300 ms
 * with an optional completion callback. A press can be cleared and then briefly delayed before the
 * caller continues. No helper keeps state between calls.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Helpers
{
    public static class Animations
    {
        public static async Task AnimateTransitionSelection(View view, Action executeMidAnimation)
        {
            // A null action goes to the overload with no command, so the transition still plays.
            // Otherwise the action is wrapped in an MvxCommand so both overloads share one path.
            if(executeMidAnimation != null)
            {
                await AnimateTransitionSelection(view, new MvxCommand(executeMidAnimation));
            }
            else
            {
                await AnimateTransitionSelection(view);
            }
        }

        public static async Task AnimateTransitionSelection(View view, ICommand executeMidAnimation = null)
        {
            if(view == null)
			{
				return;
			}

			// Only a view whose background is a TransitionDrawable animates. A null view or any
			// other background returns at once, and the command is then not run.
			var transition = view.Background as TransitionDrawable;
			if(transition == null)
			{
				return;
			}
				
			transition?.StartTransition(80);
			// Each half lasts 80 ms and the delay matches it, so the command runs once the
			// drawable has fully switched and the whole call takes about 160 ms.
			await Task.Delay(80);

			executeMidAnimation?.Execute(null);

			transition?.ReverseTransition(80);
			await Task.Delay(80);
			view?.ClearAnimation();
		}

        public static void AnimateAlphaToZero(View view, Action onEnd = null)
        {
            var alphaAnimation = new AlphaAnimation(1.0F, 0.0F) { Duration = 300L };
            alphaAnimation.AnimationEnd += (s, a) => { onEnd?.Invoke();  };
            view.StartAnimation(alphaAnimation);
        }

        public static void AnimateAlphaToOne(View view, Action onEnd = null)
        {
            Action callOnEnd = () =>
            {
                onEnd?.Invoke();
            };
               

            if (view.Alpha == 1)
            {
                callOnEnd();
                return;
            }

            // View animations multiply the view's own alpha, so a view at 0 would stay invisible;
            // it is raised to the animation's start value. For a view at 0.5 the drawn alpha
            // climbs from 0.05 to 0.5 and then jumps to 1 in the end handler.
            if (view.Alpha == 0)
            {
                view.Alpha = 0.1f;
            }

            var alphaAnimation = new AlphaAnimation(0.1f, 1.0f) {Duration = 300L};
            alphaAnimation.AnimationEnd += (s, a) =>
            {
                // Writing the final alpha keeps the view opaque once the animation's
                // transformation is removed.
                view.Alpha = 1f;
                callOnEnd();
            };
            view.StartAnimation(alphaAnimation);
        }

        public async static Task DelayCommandInOrderMaterialAnimationToPlay(object senderView)
        {

            var view = senderView as View;
            if (view != null)
            {
                // Clearing Pressed drops the press state right away. On API 21 and above an
                // awaiting caller then continues only after 50 ms.
                view.Pressed = false;
            }
            
            // On Android 21, we need to reduce the wait time to 50ms. Ripple waits 334 on 21
            if ((int)Build.VERSION.SdkInt > 20)
            {
                await Task.Delay(50);
            }
        }
    }
}
