/*
 * Portrait activity with a transparent theme that shows the coaching overview pager. The view
 * model's CurrentIndex is bound to this activity's CurrentIndex, so a change in the view model
 * scrolls the pager with animation. A tap on the close icon plays a rotate, slide and fade
 * animation. It then waits the same 200 ms before running the dismiss command, so the animation
 * finishes before the screen is dismissed.
 */
using System.Linq.Expressions;

using Android.Animation;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Modules.Coach.ViewModels;
using CYRINO.Health.Droid.CustomUI.Controls;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Coach
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.CybeTix.Transparent")]
    public class CoachingOverviewView : Main.BaseAlbevanActivity<CoachingOverviewViewModel>
    {
        private readonly LinearInterpolator _linearInterpolator = new LinearInterpolator();
        /// <summary>
        /// Milliseconds; shared by the close animation and the wait before dismissal, so the two
        /// stay in step.
        /// </summary>
        private const int AnimationDuration = 200;
        private BindableViewPager _pager;
        private ImageView _closeIcon;

        public int CurrentIndex
        {
            // Reads the view model, not the pager, so a swipe not yet pushed to the view model is
            // not reflected here.
            get => this.ViewModel.CurrentIndex;
            // The second argument makes the pager scroll with animation rather than jump.
            set => this._pager.SetCurrentItem(value, true);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.view_coaching_overview);

            this._pager = this.FindViewById<BindableViewPager>(Resource.Id.pager);
            this._closeIcon = FindViewById<ImageView>(Resource.Id.closeIcon);

            this._closeIcon.Click += new WeakEventHandler(CloseIconOnClick).Handler;

            // Must come after _pager is assigned, because applying the binding can call the
            // setter, which uses the pager.
            this.CreateBinding(this)
                .For(v => v.CurrentIndex)
                .To<CoachingOverviewViewModel>(vm => vm.CurrentIndex)
                .Apply();
        }

        /// <summary>
        /// async void lets the event handler await the delay; nothing is returned to the caller to
        /// observe completion.
        /// </summary>
        private async void CloseIconOnClick(object sender, System.EventArgs eventArgs)
        {
            this.AnimateCloseIconOut();
            await System.Threading.Tasks.Task.Delay(AnimationDuration);
            this.ViewModel.DismissButtonCommand.Execute();
        }

        private void AnimateCloseIconOut()
        {
            // The three animators run together for AnimationDuration with linear timing: a turn to
            // -180 degrees, a 100 px shift left and a fade to transparent. The property name
            // strings must match View properties the animator can set.
            var rotationAnimator = ObjectAnimator.OfFloat(this._closeIcon, "rotation", 0, -180);
            var translationXAnimator = ObjectAnimator.OfFloat(this._closeIcon, "translationX", 0, -100);
            var alphaAnimator = ObjectAnimator.OfFloat(this._closeIcon, "alpha", 1, 0);

            AnimatorSet overallAnim = new AnimatorSet();
            overallAnim.PlayTogether(rotationAnimator, translationXAnimator, alphaAnimator);
            overallAnim.SetInterpolator(this._linearInterpolator);
            overallAnim.SetDuration(AnimationDuration);
            overallAnim.Start();
        }
    }
}
