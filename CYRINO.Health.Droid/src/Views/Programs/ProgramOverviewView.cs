/*
 * Shows a program overview as a fragment whose pager holds one page per tab, with a tab strip
 * linked to that pager. Two overrides supply shared-element data to the base overview class.
 * GetSessionItemPosition finds the current session inside the current tab, and
 * GetViewForTransition turns an adapter position into that row's session name label. Both look
 * things up by ViewModel.CurrentIndex, so the selected tab decides which page and list they read.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.ImageView;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Programs.Abstractions;
using CYRINO.Health.Droid.Views.Programs.Adapters;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Programs
{
	[MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.root_frame, true, Resource.Animation.slide_in_top_to_bottom, Resource.Animation.slide_out_top_to_bottom, Resource.Animation.slide_in_top_to_bottom, Resource.Animation.slide_out_top_to_bottom)]
	[Register("lt.program.droid.views.ProgramOverviewView")]
	public class ProgramOverviewView : BaseProgramOverviewView<ProgramOverviewViewModel>
	{
        private TabLayout _tabsView;
        private BindableViewPager _pager;
        private View _view;
        private MvxImageLoadingViewX _image;

        protected override int FragmentLayoutId => Resource.Layout.View_Program_Overview;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = base.OnCreateView(inflater, container, savedInstanceState);

            _pager = _view.FindViewById<BindableViewPager>(Resource.Id.pager);
            _pager.Adapter = new SessionsProgressTabAdapter(Activity, BindingContext);
            _tabsView = _view.FindViewById<TabLayout>(Resource.Id.tabs);
            // This runs after the adapter is assigned, because the tab layout builds its tabs from
            // the pager's adapter.
            _tabsView.SetupWithViewPager(_pager);
            _image = _view.FindViewById<MvxImageLoadingViewX>(Resource.Id.image);

            // With four or more tabs the strip becomes scrollable; three or fewer keep the default
            // mode.
            if (ViewModel.Tabs.Count > 3)
            {
                _tabsView.TabMode = TabLayout.ModeScrollable;
            }

            return _view;
        }

        protected override View GetViewForTransition(int position)
        {
            // A null page for the current index, or a page without the sessions recycler, makes
            // the whole ?. chain yield null.
            var recyclerView = _pager.Adapter.ItemViews[ViewModel.CurrentIndex]?.FindViewById<MvxRecyclerViewX>(Resource.Id.sessions_list_recycler_view);
            var view = recyclerView?.FindViewHolderForAdapterPosition(position)?.ItemView;

            // The view is null when no holder exists at that position, for example when the row is
            // off screen; the base class then supplies the transition view.
            if (view != null)
            {
                return view.FindViewById(Resource.Id.session_name_label);
            }
            return base.GetViewForTransition(position);
        }

        /// <summary>
        /// Returns -1 when the current tab is null or is neither a sessions tab nor a collection
        /// tab. Both matched tab types search their Items for CurrentSession.
        /// </summary>
        protected override int GetSessionItemPosition()
        {
            var currentIndex = ViewModel.CurrentIndex;
            var model = ViewModel.Tabs[currentIndex];
            if (model != null)
            {
                switch (model)
                {
                    case SessionsTabViewModel sessionTab:
                        return sessionTab.Items.IndexOf(ViewModel.CurrentSession);
                    case CollectionTabViewModel sessionTab:
                        return sessionTab.Items.IndexOf(ViewModel.CurrentSession);
                }
            }

            return -1;
        }
    }
}
