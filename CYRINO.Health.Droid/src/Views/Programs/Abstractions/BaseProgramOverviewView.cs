/*
 * Provides the shared fragment behaviour for program overview screens. It pads the app bar below
 * the status bar, refreshes the list adapter on each resume, and shows the first menu action as a
 * contact-coach entry only when coaching is enabled. When navigation targets a week details view
 * model, it supplies an animator that makes the week container of the session row a shared
 * element, animated with bounds and transform changes. Subclasses supply the recycler and, through
 * GetSessionItemPosition, the position of that session row.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Transitions;
using Android.Views;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Main.ViewTransitionAbstractions;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using MvvmCross.Droid.Views.Attributes;


namespace CYRINO.Health.Droid.Views.Programs.Abstractions
{
    public abstract class BaseProgramOverviewView<TViewModel> : BaseBackNavigationFragment<TViewModel>, IAnimatedFragmentTransitionView
        where TViewModel : BaseProgramOverviewViewModel
    {
        /// <summary>
        /// May stay null: GetViewForTransition then looks the recycler up by id, and OnResume skips
        /// the refresh.
        /// </summary>
        protected virtual MvxRecyclerViewX RecyclerView { get; set; }

        /// <summary>
        /// Adapter position of the row whose week container takes part in the transition to week
        /// details.
        /// </summary>
        protected abstract int GetSessionItemPosition();

        protected override int? MenuId => Resource.Menu.program_activity_menu;
        protected override int? ScrollingViewGroupId => Resource.Id.recyclerView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            var header = view.FindViewById(Resource.Id.appbar);
            // Top padding equal to the status bar height keeps the app bar content from drawing
            // under the status bar.
            header.SetPadding(0, AndroidHelper.GetStatusBarHeight(), 0, 0);

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Rebinds every row when the fragment comes back into view, and the null-conditional
            // calls tolerate a missing recycler or adapter.
            RecyclerView?.GetAdapter()?.NotifyDataSetChanged();
        }

        public override void OnPrepareOptionsMenu(global::Android.Views.IMenu menu)
        {
            // The base method is not called, so the visibility and title of the single action come
            // only from the view model's coaching flag.
            if (ViewModel.IsCoachingEnabled)
            {
                menu.FindItem(Resource.Id.menuAction0).SetVisible(true);
                menu.FindItem(Resource.Id.menuAction0).SetTitle(ViewModel.ActionButtonContactCoachTitle);
            }
            else
                menu.FindItem(Resource.Id.menuAction0).SetVisible(false);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menuAction0:
                    // The command is posted to the focused view's queue (or the window's decor view
                    // when nothing holds focus) so it runs after the menu event finishes.
                    (Activity.CurrentFocus ?? Activity.Window.DecorView).Post(() =>
                    ViewModel.ContactCoachCommand.Execute());
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public IFragmentTransitionAnimator GetTransitionAnimator(Type destinationModelType)
        {
            // IsSubclassOf is false for BaseWeekDetailsViewModel itself, so only derived week
            // details models get the shared-element animator.
            if (destinationModelType.IsSubclassOf(typeof(BaseWeekDetailsViewModel)))
            {
                // The view is looked up now, before the transaction runs, so the row has to be
                // laid out at this moment.
                return new WeekDetailsAnimator(GetViewForTransition(GetSessionItemPosition()));
            }

            return null; // Use default animation 
        }

        protected virtual View GetViewForTransition(int position)
        {
            // Falls back to a lookup by id when the subclass did not set the property; the as cast
            // gives null for a view of another type.
            var recycler = RecyclerView ?? (View.FindViewById(Resource.Id.recyclerView) as MvxRecyclerViewX);
            // FindViewHolderForAdapterPosition returns null for a row that is not currently laid
            // out, for example one scrolled off screen, which leads to the logged error and a null
            // view.
            var view = recycler?.FindViewHolderForAdapterPosition(position)?.ItemView;			

            if (view != null)
            {
                return view.FindViewById(Resource.Id.content_week_container);
            }

            Logger.Error("Can't find item in SessionList.");
            return null;
        }

		/// <summary>
		/// May be built with a null view, in which case SetupTransition leaves the attribute and
		/// the fragment's transitions unchanged.
		/// </summary>
		protected class WeekDetailsAnimator : IFragmentTransitionAnimator
		{
			private readonly View _viewForTransition;

			public WeekDetailsAnimator(View viewForTransition)
			{
				_viewForTransition = viewForTransition;
			}

			public void SetupTransition(Fragment fragment, FragmentTransaction transaction, MvxFragmentPresentationAttribute attribute)
			{
                // Check TransitionName
				if (!string.IsNullOrEmpty(_viewForTransition?.TransitionName))
				{
					// A single transition set is assigned to both enter and return, so the same
					// bounds-and-transform animation runs in both directions.
					attribute.SharedElements = new Dictionary<string, View>
					{
						{"week_detail_transition", _viewForTransition },
					};

					var transitionBounds = new ChangeBounds();

					var transitionSet = new TransitionSet();
					// Together ordering runs the bounds and transform changes at the same time
					// rather than one after another.
					transitionSet.SetOrdering(TransitionOrdering.Together);
					transitionSet.SetInterpolator(new global::Android.Views.Animations.AccelerateDecelerateInterpolator());
				    transitionSet.AddTransition(transitionBounds);
				    transitionSet.AddTransition(new ChangeTransform());
								                
					fragment.SharedElementReturnTransition = transitionSet;
					fragment.SharedElementEnterTransition = transitionSet;
				}
			}
		}
	}
}
