/*
 * Shows the training home cards as a drawer-navigation fragment in the root content frame and
 * supplies the animation used when leaving it. OnCreateView inflates the base layout and installs
 * a TrainingCategoriesAdapter on the cards recycler, and that adapter sets the transition names
 * and default shared elements. GetTransitionAnimator gives matching shared-element transitions for
 * every destination except three history and favourites screens. The static constructor fills the
 * excluded list and the recycler ID before any instance uses them.
 */
using System;
using System.Collections.Generic;

using Android.Views;
using Android.OS;
using Android.Runtime;
using Android.Transitions;
using Android.Views.Animations;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Video.ViewModels.History;
using CYRINO.Health.Core.Modules.Workouts.ViewModels;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Favorites;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.History;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Services;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Main.ViewTransitionAbstractions;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Training.Categories
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true)]
    [Register("lt.app.health.droid.views.TrainingCategoriesView")]
    public class TrainingCategoriesView : BaseDrawerNavigationFragment<TrainingCategoriesViewModel>, IAnimatedFragmentTransitionView
    {
        private static readonly List<Type> NotAnimatableViewModels;

        protected static readonly int CardsRecyclerId;

        public TrainingCategoriesView()
        {
            BottomBarAppearingBehavior = Infrastructure.Helpers.BottomBarHelper.BottomBarAppearingBehavior.Show;
        }

        protected override int FragmentLayoutId => Resource.Layout.FragmentTrainingCategories;

        protected override int? ScrollingViewGroupId => CardsRecyclerId;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The recycler is looked up in the view returned by the base class, so the fragment
            // layout must contain recycler_cards for the adapter assignment to succeed.
            var cardsRecycler = view.FindViewById<MvxRecyclerViewX>(CardsRecyclerId);
            cardsRecycler.Adapter = new TrainingCategoriesAdapter((IMvxAndroidBindingContext)BindingContext, this);

            return view;
        }

        public IFragmentTransitionAnimator GetTransitionAnimator(Type destinationModelType)
        {
            // Contains compares exact types, so a subclass of an excluded view model still gets
            // the animator.
            if (NotAnimatableViewModels.Contains(destinationModelType))
            {
                // Null tells the caller there is no animator for these destinations.
                return null;
            }
            else
            {
                // A new animator is created on each call; it holds no state.
                return new TrainingCardAnimator();
            }
        }

        static TrainingCategoriesView()
        {
            NotAnimatableViewModels = new List<Type>
                                      {
                                          typeof(VideoHistoryViewModel),
                                          typeof(FavoriteWorkoutsViewModel),
                                          typeof(HistoricalWorkoutsViewModel)
                                      };

            CardsRecyclerId = Resource.Id.recycler_cards;
        }

        protected class TrainingCardAnimator : IFragmentTransitionAnimator
        {
            public void SetupTransition(Android.Support.V4.App.Fragment fragment, Android.Support.V4.App.FragmentTransaction transaction,
                                        MvvmCross.Droid.Views.Attributes.MvxFragmentPresentationAttribute attribute)
            {
                // Check if we're running on Android 5.0 or higher
                if ((int)Build.VERSION.SdkInt >= 21)
                {
                    var transitionSet = new TransitionSet();
                    // Bounds, transform and image-matrix changes run together on one
                    // accelerate-decelerate curve, so the card image moves, resizes and rescales
                    // in step.
                    transitionSet.SetOrdering(TransitionOrdering.Together);
                    transitionSet.SetInterpolator(new AccelerateDecelerateInterpolator());
                    transitionSet.AddTransition(new ChangeBounds());
                    transitionSet.AddTransition(new ChangeTransform());
                    transitionSet.AddTransition(new ChangeImageTransform());
                    // The same set is used for entering and returning, so going back reverses the
                    // same motion.
                    fragment.SharedElementReturnTransition = transitionSet;
                    fragment.SharedElementEnterTransition = transitionSet;
                }
            }
        }
    }
}
