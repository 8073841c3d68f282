/*
 * Pager adapter for the home carousel that picks a layout for each item view model type and plays
 * an entrance animation once, on the first page view the pager creates. InstantiateItem decides
 * when that happens and flips _isInitialAnimationPlayed. GetBindableView reads that flag, so pages
 * created later have their root_wrapper shown at once instead of waiting for an animation.
 * GetInitialLoadAnimator chooses between a simple fade-and-slide and a staged animation of the
 * circular progress control. NotifyDataSetChanged looks up the pager under Root so the data change
 * can fade.
 */
using System;
using System.Collections.Generic;

using Android.Animation;
using Android.Support.Constraints;
using Android.Support.Transitions;
using Android.Views;
using Android.Views.Animations;
using MvvmCross.Binding.Droid.BindingContext;

using CYRINO.Health.Core.Modules.Main.ViewModels.Home.ProgramsCarousel;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Adapters;

namespace CYRINO.Health.Droid.Views.Main.Adapters
{
    public class HomeCarouselAdapter : MvxBindablePagerAdapter
    {
        #region Static fields

        /// <summary>
        /// Start offset of the slide-in: items begin 12 dp to the right, converted to pixels, and
        /// move to 0.
        /// </summary>
        private static readonly float InitialTranslationX = DimensionHelper.DpToPixels(12);

        private static readonly IInterpolator Interpolator = new AccelerateDecelerateInterpolator();

        private static readonly Fade FadeInTransition = new Fade(Fade.In);

        private static readonly Fade FadeOutTransition = new Fade(Fade.Out);

        #endregion

        #region Constants

        private const int ArtificialDelayBeforeStartPlayInitialAnimationInMs = 300;

        #endregion

        /// <summary>
        /// View whose subtree holds the pager with id vp_container; its context is also what the
        /// base adapter receives.
        /// </summary>
        public View Root { get; }

        public HomeCarouselAdapter(View root, IMvxAndroidBindingContext bindingContext)
            : base(root.Context, bindingContext)
        {
            Root = root;
        }

        /// <summary>
        /// False until the first View has been instantiated and given its entrance animation; after
        /// that it stays true for the adapter's lifetime.
        /// </summary>
        private bool _isInitialAnimationPlayed;

        /// <summary>
        /// The incoming templateId is ignored. Each source type gets its own layout, and unknown
        /// types fall back to the unable-to-load layout.
        /// </summary>
        protected override View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
        {
            switch (source)
            {
                case UnableToLoadItemViewModel _:
                    templateId = Resource.Layout.v2_view_unable_to_load_carousel_item;
                    break;
                case TakeHealthAssesmentCarouselItemViewModel _:
                    templateId = Resource.Layout.v2_view_take_health_assesment_carousel_item;
                    break;
                case ViewMoreCarouselItemViewModel _:
                    templateId = Resource.Layout.v2_view_view_more_carousel_item;
                    break;
                case InProgressCarouselItemViewModel _:
                    templateId = Resource.Layout.v2_view_in_progress_program_carousel_item;

                    // This case inflates and returns on its own rather than falling through to the
                    // shared code below.
                    var view = base.GetBindableView(convertView, source, parent, templateId);
                    var wrapper = view.FindViewById<ConstraintLayout>(Resource.Id.root_wrapper);

                    // Once the first entrance animation has run, later pages get no animation, so
                    // their wrapper is made visible here.
                    if (_isInitialAnimationPlayed)
                    {
                        wrapper.Visibility = ViewStates.Visible;
                    }

                    return view;
                case StartedCaurouselItemViewModel _:
                    templateId = Resource.Layout.v2_view_view_in_progress_program_carousel_item;
                    break;
                case NotStartedCaurouselItemViewModel _:
                    templateId = Resource.Layout.v2_view_view_not_started_program_carousel_item;
                    break;
                default:
                    templateId = Resource.Layout.v2_view_unable_to_load_carousel_item;
                    break;
            }

            var bindableView = base.GetBindableView(convertView, source, parent, templateId);
            var rootWrapperView = bindableView.FindViewById(Resource.Id.root_wrapper);

            // Layouts without a root_wrapper are left as inflated.
            if (rootWrapperView != null && _isInitialAnimationPlayed)
            {
                rootWrapperView.Visibility = ViewStates.Visible;
            }

            return bindableView;
        }

        /// <summary>
        /// Only the first call that yields a View animates it; later calls go straight to the base.
        /// </summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (_isInitialAnimationPlayed)
            {
                return base.InstantiateItem(container, position);
            }

            // If the base builds the view through GetBindableView, the flag is still false at that
            // point, so the wrapper is left for the animation to reveal.
            var initializedObject = base.InstantiateItem(container, position);

            if (initializedObject is View createdView)
            {
                GetInitialLoadAnimator(position)?.Invoke(createdView);

                // Set only when a View came back; a non-View result leaves the next call to try
                // the animation again.
                _isInitialAnimationPlayed = true;
            }

            return initializedObject;
        }

        /// <summary>
        /// Picks the staged animation for an in-progress item at this position and the plain one
        /// for anything else. A null ItemsSource yields a null item, which takes the plain branch.
        /// A source that is not an IList of BaseHomeCarouselItemViewModel makes the cast throw.
        /// </summary>
        private Action<View> GetInitialLoadAnimator(int position)
        {
            var currentItemViewModel = ((IList<BaseHomeCarouselItemViewModel>)this.ItemsSource)?[position];

            return currentItemViewModel is InProgressCarouselItemViewModel
                ? new Action<View>(AnimateInitialAppearing_InProgressCarouselItemViewModel)
                : AnimateInitialAppearing_Default;
        }

        #region Animation

        /// <summary>
        /// Fades the wrapper in from alpha 0 while sliding it from InitialTranslationX to 0. Both
        /// run together with an ease-in-out curve and a 100 ms start delay. Posting queues the work
        /// on the view's UI-thread message queue rather than running it inside InstantiateItem.
        /// </summary>
        private void AnimateInitialAppearing_Default(View view)
        {
            var wrapper = view.FindViewById(Resource.Id.root_wrapper);

            if (wrapper == null)
            {
                return;
            }

            view.Post(() =>
            {
                wrapper.Alpha = 0;
                wrapper.Visibility = ViewStates.Visible;

                var animatorSet = new AnimatorSet();
                var alphaAnimator = ObjectAnimator.OfFloat(wrapper, "alpha", 0f, 1f);
                var translateXAnimation = ObjectAnimator.OfFloat(wrapper, "translationX", InitialTranslationX, 0);

                animatorSet.PlayTogether(alphaAnimator, translateXAnimation);
                animatorSet.SetInterpolator(Interpolator);
                animatorSet.StartDelay = 100;
                animatorSet.Start();
            });
        }

        /// <summary>
        /// Staged entrance for an in-progress item. The texts and button start transparent, the
        /// progress control is reset, and its ring and text colors rise from alpha 0 to their
        /// configured alpha. The property names must match setters on CircularProgress, because
        /// ObjectAnimator finds them by name.
        /// </summary>
        private void AnimateInitialAppearing_InProgressCarouselItemViewModel(View view)
        {
            var circularProgressView = view.FindViewById<CircularProgress>(Resource.Id.chartView);
            var mediumText = view.FindViewById(Resource.Id.mediumTextView);
            var smallText = view.FindViewById(Resource.Id.smallTextView);
            var button = view.FindViewById(Resource.Id.button);
            var constraint = view.FindViewById(Resource.Id.root_wrapper);

            view.Post(() =>
            {
                mediumText.Alpha = 0;
                smallText.Alpha = 0;
                button.Alpha = 0;

                circularProgressView.ResetAnimationState();
                constraint.Visibility = ViewStates.Visible;

                var animatorSet = new AnimatorSet();

                var grow = new AnimatorSet();
                var updateFinish = new AnimatorSet();
                var updateUnFinish = new AnimatorSet();
                var updateText = new AnimatorSet();
                var show = new AnimatorSet();
                var smallTextAnim = new AnimatorSet();

                var progressAnimator = circularProgressView.GetCurrentProgressAnimator();

                // The ring grows from 60% to full size.
                var scaleX = ObjectAnimator.OfFloat(circularProgressView, "scaleFactor", 0.6f, 1f);

                var unfinishedAlpha = ObjectAnimator.OfInt(
                    circularProgressView,
                    "unfinishedStrokeColorAlpha",
                    0,
                    circularProgressView.UnfinishedStrokeColor.A);

                var finishedAlpha = ObjectAnimator.OfInt(
                    circularProgressView,
                    "finishedStrokeColorAlpha",
                    0,
                    circularProgressView.FinishedStrokeColor.A);

                var textAlpha = ObjectAnimator.OfInt(
                    circularProgressView,
                    "textColorAlpha",
                    0,
                    circularProgressView.TextColor.A);

                var textAlpha2 = ObjectAnimator.OfInt(
                    circularProgressView,
                    "bottomTextColorAlpha",
                    0,
                    circularProgressView.TextColor.A);

                var mediumTextAlpha = ObjectAnimator.OfFloat(mediumText, "alpha", 0f, 1f);
                var smallTextAlpha = ObjectAnimator.OfFloat(smallText, "alpha", 0f, 1f);
                var buttonAlpha = ObjectAnimator.OfFloat(button, "alpha", 0f, 1f);

                // Timeline, counting the outer 300 ms delay, with each child of show lasting 300
                // ms: bottom text and medium text start at 300 ms, center text at 375 ms, scale
                // and unfinished ring at 400 ms, and small text at 450 ms. The finished ring fades
                // in from 600 ms.
                smallTextAnim.PlayTogether(progressAnimator, textAlpha2, mediumTextAlpha);

                updateText.PlayTogether(textAlpha, buttonAlpha);
                updateText.StartDelay = 75;

                grow.PlayTogether(scaleX, unfinishedAlpha, buttonAlpha);
                grow.StartDelay = 100;

                smallTextAlpha.StartDelay = 150;

                show.PlayTogether(smallTextAnim, updateText, grow, smallTextAlpha);
                // SetDuration on a set overrides the duration of every animator inside it.
                show.SetDuration(300);

                updateFinish.PlayTogether(progressAnimator, finishedAlpha);
                updateFinish.StartDelay = 300;

                animatorSet.PlayTogether(show, updateFinish);
                animatorSet.StartDelay = 300;
                animatorSet.Start();
            });
        }

        #endregion

        /// <summary>
        /// Starts a fade-out transition on the pager before the base applies the change, so changes
        /// to the pager's views in the next frame are animated rather than snapping.
        /// </summary>
        public override void NotifyDataSetChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var pager = Root.FindViewById<BindableViewPager>(Resource.Id.vp_container);
            TransitionManager.BeginDelayedTransition(pager, FadeOutTransition);

            base.NotifyDataSetChanged(e);
        }
    }
}
