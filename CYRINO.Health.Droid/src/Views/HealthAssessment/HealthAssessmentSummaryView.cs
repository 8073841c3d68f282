/*
 * Shows the health assessment summary as a tabbed pager of results and recommendations, with an
 * options menu for finding a coach and for retaking the assessment. OnCreateView wires the pager,
 * its HealthSummaryTabAdapter and the tab strip. It also binds ShowBlockingLoader from the view
 * model, which enables or disables every menu item. When a page is selected, or the current page's
 * view is created, the list inside that page is handed to BottomBarChoreographer to reset its
 * scroll.
 */
using System.Windows.Input;
using Android.Support.Design.Widget;
using Android.Views;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Adapters;
using CYRINO.Health.Droid.Views.HealthAssessment.Adapters;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.BindingContext;

namespace CYRINO.Health.Droid.Views.HealthAssessment
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.root_frame, true)]
    [Android.Runtime.Register("lt.app.health.droid.views.HealthAssessmentSummaryView")]
    public class HealthAssessmentSummaryView : BaseBackNavigationFragment<HealthAssessmentSummaryViewModel>
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.HealthAssessmentSummaryView;

        BindableViewPager _viewPager;

        HealthSummaryTabAdapter _pagerAdapter;

        protected override int? MenuId => Resource.Menu.menu_health_summary;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var resultView = base.OnCreateView(inflater, container, savedInstanceState);

            _viewPager = resultView.FindViewById<BindableViewPager>(Resource.Id.view_pager);
            _pagerAdapter = new HealthSummaryTabAdapter(Context, BindingContext);
            // PageSelected receives the lazily created command below, which forwards the tab index
            // to the view model.
            _viewPager.PageSelected = PageChangedCommand;

            _pagerAdapter.OnPageViewCreated += OnPageViewCreatedHandler;

            _viewPager.Adapter = _pagerAdapter;

            var tabLayout = resultView.FindViewById<TabLayout>(Resource.Id.tab_layout);

            tabLayout.Visibility = ViewStates.Visible;
            // SetupWithViewPager takes its tabs from the adapter already set on the pager and
            // keeps tab and page selection in step.
            tabLayout.SetupWithViewPager(_viewPager);

            var set = this.CreateBindingSet<HealthAssessmentSummaryView, HealthAssessmentSummaryViewModel>();

            // The binding is one-way: the view model drives the property, and the property's
            // setter updates the menu.
            set.Bind(this)
                .For(v => v.ShowBlockingLoader)
                .To(vm => vm.ShowBlockingLoader)
                .OneWay();

            set.Apply();

            return resultView;
        }

        /// <summary>
        /// Acts only when the page just created is the current one. Off-screen pages are handled by
        /// the page selection command once they are shown.
        /// </summary>
        void OnPageViewCreatedHandler(object sender, MvxBindablePagerAdapter.OnPageViewCreatedEventArgs e)
        {
            if (_viewPager.CurrentItem != e.Position)
            {
                return;
            }

            if (_pagerAdapter.ItemViews.ContainsKey(e.Position))
            {
                // ItemViews is keyed by page position, and a page not yet in it is skipped.
                var scrolledView = _pagerAdapter.ItemViews[e.Position]
                    .FindViewById<ViewGroup>(GetScrolledViewId(e.Position));

                if (scrolledView != null)
                {
                    BottomBarChoreographer?.ResetScrollView(scrolledView);
                }
            }
        }

        /// <summary>
        /// Maps a page position to the id of the list whose scroll is reset. Position 1 gives
        /// results_list, while 0 and every other position give recommendations_list.
        /// </summary>
        int GetScrolledViewId(int position)
        {
            if (position == 1)
            {
                return Resource.Id.results_list;
            }
            else
            {
                return Resource.Id.recommendations_list;
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Removes the handler added in OnCreateView.
            _pagerAdapter.OnPageViewCreated -= OnPageViewCreatedHandler;
        }

        ICommand _pageChangedCommand;
        /// <summary>
        /// Created once on first access and then cached. Each run first passes the selected tab
        /// index to the view model. It then resets the scroll of that page's list if the page view
        /// already exists, as the page-created handler does.
        /// </summary>
        public ICommand PageChangedCommand => _pageChangedCommand ?? (_pageChangedCommand = new AlbevanCommand<int>((tabIndex) =>
        {
            ViewModel.PageChangedCommand.Execute(tabIndex);

            if (_pagerAdapter.ItemViews.ContainsKey(tabIndex))
            {
                var scrolledView = _pagerAdapter.ItemViews[tabIndex]
                    .FindViewById<ViewGroup>(GetScrolledViewId(tabIndex));

                if (scrolledView != null)
                {
                    BottomBarChoreographer?.ResetScrollView(scrolledView);
                }
            }
        }));

        bool _isLoading;

        /// <summary>
        /// Kept so the loader setter can reach the menu items. It stays null until
        /// OnCreateOptionsMenu runs, and MenuSetEnabled ignores null.
        /// </summary>
        IMenu _menu;

        bool _showBlockingLoader;
        public bool ShowBlockingLoader
        {
            get => _showBlockingLoader;
            set
            {
                _showBlockingLoader = value;
                // While the blocking loader shows, every menu item is disabled; once it is hidden,
                // they are enabled again.
                MenuSetEnabled(_menu, !value);
            }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            _menu = menu;
            // Applies a loader state that may have been set before the menu existed.
            MenuSetEnabled(menu, !ShowBlockingLoader);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Handle item selection
            if (item.ItemId == Resource.Id.action_assesment_find_coach)
            {
                // Both menu branches return true even when the command is null or cannot execute,
                // so the click always counts as handled.
                var coachCommand = ViewModel.CallClickCommand;

                if (coachCommand != null && coachCommand.CanExecute(null))
                {
                    // Posted so the command runs after the menu click has finished being handled;
                    // the focused view, or else this fragment's view, posts it.
                    (Activity.CurrentFocus ?? View).Post(() => {
                        coachCommand.Execute(null);
                    });
                }

                return true;
            }
            else if (item.ItemId == Resource.Id.action_update)
            {
                var profileCommand = ViewModel.RetakeClickCommand;

                if (profileCommand != null && profileCommand.CanExecute(null))
                {
                    (Activity.CurrentFocus ?? View).Post(() => {
                        profileCommand.Execute(null);
                    });
                }

                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnStart()
        {
            base.OnStart();

            // Attached on every start and removed on every stop, in addition to the pair in
            // OnCreateView and OnDestroyView.
            _pagerAdapter.OnPageViewCreated += OnPageViewCreatedHandler;
        }

		public override void OnStop()
		{
            base.OnStop();

            _pagerAdapter.OnPageViewCreated -= OnPageViewCreatedHandler;
        }

        /// <summary>
        /// Sets the enabled state of every item in the menu; a null menu does nothing.
        /// </summary>
        void MenuSetEnabled(IMenu menu, bool enabled)
        {
            if (menu == null)
            {
                return;
            }

            for (int i = 0; i < menu.Size(); i++)
            {
                menu.GetItem(i).SetEnabled(enabled);
            }
        }
    }
}
