/*
 * Shows the active goals list for ActiveGoalsViewModel in a collapsible section inside HomeView.
 * The recycler gets a custom adapter, no item animator and a swipe-to-dismiss touch helper, and
 * the fragment watches the view model's IsExpanded property to slide the list open or closed. The
 * last state is kept in a static field shared by all instances, so a new view is restored to it
 * without animation, and ResetCachedToggleState sets it back to None, which restores as collapsed.
 */
using System;
using System.ComponentModel;
using Android.Animation;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection;
using CYRINO.Health.Droid.Infrastructure;
using AnimationHelper = CYRINO.Health.Droid.Infrastructure.Helpers.AnimationHelper;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Main.Adapters;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform.WeakSubscription;
using Android.Support.V7.Widget.Helper;
using IDisposable = System.IDisposable;
using Android.Support.V7.Widget;

namespace CYRINO.Health.Droid.Views.Main.Home
{
    [MvxFragmentPresentation(
        FragmentContentId = Resource.Id.custom_section_activegoals_container,
        FragmentHostViewType = typeof(HomeView)
        )]
    [Android.Runtime.Register("lt.app.health.droid.views.HomeActiveGoalsFragment")]
    [MvvmCross.Core.ViewModels.MvxViewFor(typeof(ActiveGoalsViewModel))]
    public class HomeActiveGoalsFragment : MvvmCross.Droid.Support.V4.MvxFragment<ActiveGoalsViewModel>
    {
        /// <summary>
        /// Shared by both slide directions; each animation runs for SlideAnimDuration milliseconds.
        /// </summary>
        private static readonly AccelerateDecelerateInterpolator Interpolator = new AccelerateDecelerateInterpolator();
        private const int SlideAnimDuration = 300;
        /// <summary>
        /// Static, so it outlives any single fragment view; it is None only before the first toggle
        /// or after ResetCachedToggleState.
        /// </summary>
        private static AnimationHelper.SlideAction _cachedToggleState;
        private IDisposable _toggleButtonSubscription;
        private MvxRecyclerView _goalsRecycler;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.fragment_homeactivegoals, null);

            _goalsRecycler = view.FindViewById<MvxRecyclerView>(Resource.Id.home_activegoal_recycler);
            _goalsRecycler.Adapter = new HomeActiveGoalsAdapter((IMvxAndroidBindingContext) BindingContext);
            _goalsRecycler.HasFixedSize = false;

            _goalsRecycler.SetItemAnimator(null);

            var itemTouchHelper = new ItemTouchHelper(new ActiveGoalsSwypeToDismissTouchHelperCallback());
            itemTouchHelper.AttachToRecyclerView(_goalsRecycler);

            // Weak subscription to IsExpanded, disposed in OnDestroyView so a destroyed view stops
            // receiving toggle events.
            _toggleButtonSubscription = ViewModel.WeakSubscribe(() => ViewModel.IsExpanded, OnSectionToggled);
            // Restored without animation from the static cached state, not from the view model's
            // current IsExpanded.
            RestoreLastSavedToggleState();
            return view;
        }

       

        private void OnSectionToggled(object o, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            var willExpand = ViewModel.IsExpanded;
            ToggleSection(willExpand, true);
        }

        private void RestoreLastSavedToggleState()
        {
            // None is handled like Collapse, so a view with no saved state starts closed.
            switch (_cachedToggleState)
            {
                case AnimationHelper.SlideAction.Expand:
                    ToggleSection(true, false);
                    break;
                case AnimationHelper.SlideAction.None:
                case AnimationHelper.SlideAction.Collapse:
                    ToggleSection(false, false);
                    break;
            }
        }

        private void ToggleSection(bool isSectionOpened, bool animated)
        {
            var toggleState = isSectionOpened ? AnimationHelper.SlideAction.Expand : AnimationHelper.SlideAction.Collapse;

            // Measures the list at its current width with unbounded height to get its full content
            // height; a list whose content is 600 pixels tall, for example, animates from 0 to 600
            // when opening and from 600 to 0 when closing.
            _goalsRecycler.Measure(View.MeasureSpec.MakeMeasureSpec(_goalsRecycler.Width, MeasureSpecMode.Exactly),
                View.MeasureSpec.MakeMeasureSpec(0,
                    MeasureSpecMode
                        .Unspecified));
            var targetHeight = _goalsRecycler.MeasuredHeight;

            switch (toggleState)
            {
                //to animate you must listen to animation events and resize the height of the layout accordingly
                case AnimationHelper.SlideAction.Expand:
                    if (animated)
                    {
                        // The list becomes visible when the animation starts and returns to
                        // wrap-content height when it ends, so later content changes can still
                        // resize it.
                        var animation = ValueAnimator.OfObject(new HeightEvaluator(_goalsRecycler), 0, targetHeight);

                        animation.AnimationStart += (sender, args) => { _goalsRecycler.Visibility = ViewStates.Visible; };
                        animation.AnimationEnd += (sender, args) => { KeepWrapContentHeight(); };
                        animation.SetDuration(SlideAnimDuration);
                        animation.SetInterpolator(Interpolator);
                        animation.Start();
                    }
                    else
                        KeepWrapContentHeight();

                    break;
                case AnimationHelper.SlideAction.Collapse:
                    if (animated)
                    {
                        // Animated collapse sets the list to Gone when it ends; unanimated
                        // collapse only sets the height to 0 and leaves visibility as it is.
                        var animation = ValueAnimator.OfObject(new HeightEvaluator(_goalsRecycler), targetHeight, 0);
                        animation.AnimationEnd +=
                            (sender, args) => { _goalsRecycler.Visibility = ViewStates.Gone; };
                        animation.SetDuration(SlideAnimDuration);
                        animation.SetInterpolator(Interpolator);
                        animation.Start();
                    }
                    else
                    {
                        _goalsRecycler.LayoutParameters.Height = 0;
                        _goalsRecycler.RequestLayout();
                    }

                    break;
                default:
                    throw new
                        ArgumentOutOfRangeException();
            }

            // Recorded after every toggle, animated or not, so the next new view restores to it.
            _cachedToggleState = toggleState;
        }

        void KeepWrapContentHeight()
        {
            var layout = _goalsRecycler.LayoutParameters;
            // Only the width carries over; the new LinearLayout parameters have default margins
            // and weight rather than the old ones.
            _goalsRecycler.LayoutParameters = new LinearLayout.LayoutParams(layout.Width, ViewGroup.LayoutParams.WrapContent);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _toggleButtonSubscription?.Dispose();
            _toggleButtonSubscription = null;
        }

        public static void ResetCachedToggleState()
        {
            // With None cached, the next restore collapses the list.
            _cachedToggleState = AnimationHelper.SlideAction.None;
        }
    }
}
