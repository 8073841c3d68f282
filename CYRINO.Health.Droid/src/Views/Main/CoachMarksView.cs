/*
 * Cancelable dialog that plays a coach-mark demo. It first fades in while a card and a row of
 * icons slide into place, then loops a hand gesture that swipes the card off to the left, brings
 * it back and repeats. _animationAllowed follows the resume/pause cycle and gates each start and
 * restart, and the loop set is paused rather than discarded so OnResume can continue it.
 * OnCreateView clears _appearAnimationPlayed and both animator sets, so a recreated view replays
 * the intro, and OnDestroyView cancels and disposes both sets.
 */
using Android.Animation;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views.Animations;
using Android.Widget;
using FFImageLoading;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Dialogs;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;
using Animator = Android.Animation.Animator;
using View = Android.Views.View;

namespace CYRINO.Health.Droid.Views.Main
{
    [MvxDialogFragmentX]
    public class CoachMarksView : BaseInterrupterDialogView<CoachMarksViewModel>
    {
        private bool _appearAnimationPlayed;
        private bool _animationAllowed;
        private ImageView _handImage;
        private ImageView _cardImage;

        private AnimatorSet _appearAnimationSet;
        private AnimatorSet _swipeLoopAnimationSet;

        /// <summary>
        /// Pixel offsets computed once in OnCreate from dp values.
        /// </summary>
        private float _cardTranslationY;
        private float _handTranslationY;
        private float _handTranslationX;

        protected override int LayoutId => Resource.Layout.dialog_coachmarks;

        protected override bool IsCancelable => true;

        protected override int Theme => Resource.Style.Theme_Dialog;

        public CoachMarksView()
        {
        }

        public CoachMarksView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The card rests 61 dp below its final place before the intro and between loop cycles.
            // The hand's target is 110 dp left and 7 dp down.
            _cardTranslationY = DimensionHelper.DpToPixels(61);
            _handTranslationX = DimensionHelper.DpToPixels(-110);
            _handTranslationY = DimensionHelper.DpToPixels(7);
        }

        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // The view starts invisible, and the intro fade brings alpha to 1.
            view.Alpha = 0;

            _handImage = view.FindViewById<ImageView>(Resource.Id.iv_coachmark_hand);
            _cardImage = view.FindViewById<ImageView>(Resource.Id.iv_coachmark_card);

            // Clears state left by a previous view, so OnResume plays the intro again for this new
            // view.
            _swipeLoopAnimationSet = null;
            _appearAnimationSet = null;
            _appearAnimationPlayed = false;

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            _animationAllowed = true;
            // The first resume plays the intro, whose end handler starts the loop. Later resumes
            // continue the loop.
            if (_appearAnimationPlayed)
                StartLoopSwipeAnimation();
            else StartViewAppearAnimation();
        }

        public override void OnPause()
        {
            _animationAllowed = false;
            // Only the loop is paused. An intro still running finishes, and its end handler leaves
            // starting the loop to OnResume.
            _swipeLoopAnimationSet?.Pause();

            base.OnPause();
        }

        public override void OnDestroyView()
        {
            DestroyAnimation();
            base.OnDestroyView();
        }

        private void StartViewAppearAnimation()
        {
            var view = View;

            // The card and icons are pushed off their places first. The animators below are given
            // only a target value, so they move them from here back to 0.
            _cardImage.TranslationY = _cardTranslationY;

            var iconsLayout = view.FindViewById<Android.Views.ViewGroup>(Resource.Id.ll_coachmark_icons);
            iconsLayout.TranslationX = DimensionHelper.DpToPixels(-10);

            _appearAnimationSet = new AnimatorSet();
            _appearAnimationSet.AnimationEnd += OnAppearAnimationEnd;

            var fadeAnimator = ObjectAnimator.OfFloat(view, "alpha", 0, 1)
                .SetDuration(300);

            var cardAnimator = ObjectAnimator.OfFloat(_cardImage, "translationY", 0)
                .SetDuration(200);
            cardAnimator.StartDelay = 80;

            var iconsAnimator = ObjectAnimator.OfFloat(iconsLayout, "translationX", 0)
                .SetDuration(200);
            iconsAnimator.StartDelay = 80;

            // With makes all three start together: the fade runs over 0–300 ms, and the card and
            // icon slides run over 80–280 ms.
            _appearAnimationSet.Play(fadeAnimator)
                .With(cardAnimator)
                .With(iconsAnimator);
            _appearAnimationSet.Start();
        }

        private void OnAppearAnimationEnd(object sender, System.EventArgs e)
        {
            ((Animator) sender).AnimationEnd -= OnAppearAnimationEnd;
            _appearAnimationPlayed = true;
            // If the dialog was paused meanwhile, the loop waits for OnResume, which sees
            // _appearAnimationPlayed and starts it.
            if (_animationAllowed)
            {
                StartLoopSwipeAnimation();
            }
        }

        private void StartLoopSwipeAnimation()
        {
            // An existing set is reused: resumed if paused, restarted if it has ended, left alone
            // if running. A second set is never built while one exists.
            if (_swipeLoopAnimationSet != null)
            {
                if (_swipeLoopAnimationSet.IsPaused)
                {
                    _swipeLoopAnimationSet.Resume();
                }
                else
                {
                    if (!_swipeLoopAnimationSet.IsRunning)
                    {
                        _swipeLoopAnimationSet.Start();
                    }
                }

                return;
            }

            // A 1000 ms wait at the start of every loop cycle before the hand moves.
            var delay = ((int) 1e3);

            // Clears positions left by the intro; the card must sit at translationY 0 when the
            // loop begins.
            _cardImage.TranslationY = 0;
            _handImage.TranslationX = 0;
            _handImage.TranslationY = 0;

            _swipeLoopAnimationSet = new AnimatorSet();
            _swipeLoopAnimationSet.AnimationEnd += OnSwipeLoopAnimationEnd;

            var leftSwipeTranslation = DimensionHelper.DpToPixels(-320);

            var swipeLeftAnimator = ObjectAnimator.OfFloat(_cardImage, "translationX", leftSwipeTranslation)
                .SetDuration(300);
            swipeLeftAnimator.StartDelay = delay;
            swipeLeftAnimator.SetInterpolator(new DecelerateInterpolator());

            var fadeOutAnimator = ObjectAnimator.OfFloat(_cardImage, "alpha", 0)
                .SetDuration(50);
            // The card fades out over 1250–1300 ms, as the swipe (1000–1300 ms) ends.
            fadeOutAnimator.StartDelay = delay + 250;

            var handTranslationXAnimator = ObjectAnimator.OfFloat(_handImage, "translationX", _handTranslationX)
                .SetDuration(200);
            var handTranslationYAnimator = ObjectAnimator.OfFloat(_handImage, "translationY", _handTranslationY)
                .SetDuration(200);
            var handRotationAnimator = ObjectAnimator.OfFloat(_handImage, "rotation", -50)
                .SetDuration(300);

            handTranslationXAnimator.StartDelay = delay;
            handTranslationYAnimator.StartDelay = delay;
            handRotationAnimator.StartDelay = delay;

            var returnHandTranslationXAnimator = ObjectAnimator.OfFloat(_handImage, "translationX", 0)
                .SetDuration(300);
            var returnHandTranslationYAnimator = ObjectAnimator.OfFloat(_handImage, "translationY", 0)
                .SetDuration(300);
            var returnHandRotationAnimator = ObjectAnimator.OfFloat(_handImage, "rotation", 0)
                .SetDuration(300);

            var returnCardTranslationYAnimator = ObjectAnimator.OfFloat(_cardImage, "translationY", _cardTranslationY)
                .SetDuration(300);
            var returnCardTranslationXAnimator = ObjectAnimator.OfFloat(_cardImage, "translationX", 0)
                .SetDuration(300);

            var appearCardAnimator = ObjectAnimator.OfFloat(_cardImage, "alpha", 1)
                .SetDuration(480);
            var returnCardYAnimator = ObjectAnimator.OfFloat(_cardImage, "translationY", 0)
                .SetDuration(480);

            // One cycle runs as follows. At 1000 ms the card swipes 320 dp left over 300 ms while
            // the hand moves and rotates. When the swipe ends at 1300 ms, the hand returns and the
            // invisible card slides back to x 0 and 61 dp down over 300 ms. At 1600 ms the card
            // fades in and rises to 0 over 480 ms, ending near 2080 ms.
            _swipeLoopAnimationSet.Play(swipeLeftAnimator);
            _swipeLoopAnimationSet.Play(handTranslationYAnimator);
            _swipeLoopAnimationSet.Play(handTranslationXAnimator);
            _swipeLoopAnimationSet.Play(handRotationAnimator);
            _swipeLoopAnimationSet.Play(fadeOutAnimator);

            _swipeLoopAnimationSet.Play(returnHandTranslationXAnimator)
                .After(swipeLeftAnimator);

            _swipeLoopAnimationSet.Play(returnHandTranslationYAnimator)
                .After(swipeLeftAnimator);

            _swipeLoopAnimationSet.Play(returnHandRotationAnimator)
                .After(swipeLeftAnimator);

            _swipeLoopAnimationSet.Play(returnCardTranslationXAnimator)
                .After(swipeLeftAnimator);

            _swipeLoopAnimationSet.Play(returnCardTranslationYAnimator)
                .After(swipeLeftAnimator);

            _swipeLoopAnimationSet.Play(returnCardYAnimator)
                .After(returnHandTranslationXAnimator);

            _swipeLoopAnimationSet.Play(appearCardAnimator)
                .After(returnHandTranslationXAnimator);

            _swipeLoopAnimationSet.Start();
        }

        /// <summary>
        /// Restarting the whole set at the end of each cycle gives an endless loop while resumed.
        /// Cancel in DestroyAnimation also raises AnimationEnd, but OnPause has cleared
        /// _animationAllowed by then, so no restart happens.
        /// </summary>
        private void OnSwipeLoopAnimationEnd(object sender, System.EventArgs e)
        {
            if (_animationAllowed)
            {
                _swipeLoopAnimationSet.Start();
            }
        }

        /// <summary>
        /// Each set is cancelled, disposed and its field nulled, so a later StartLoopSwipeAnimation
        /// builds a fresh one.
        /// </summary>
        private void DestroyAnimation()
        {
            _appearAnimationSet?.Cancel();
            _appearAnimationSet?.Dispose();
            _appearAnimationSet = null;

            _swipeLoopAnimationSet?.Cancel();
            _swipeLoopAnimationSet?.Dispose();
            _swipeLoopAnimationSet = null;
        }
    }
}
