/*
 * Shows the program recap as tabbed pages. OnCreate requests external storage read and write
 * access. OnCreateView then finds a pager and a tab layout in the inflated layout, gives the pager
 * an adapter built from the activity's base context and the fragment's binding context, and links
 * the tabs to the pager. Placement and slide animations are the same as in the tab-less recap.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Services;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Programs.Adapters;
using System.Collections.Generic;


namespace CYRINO.Health.Droid.Views.Programs
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.root_frame, true, Resource.Animation.slide_in_top_to_bottom, Resource.Animation.slide_out_top_to_bottom, Resource.Animation.slide_in_top_to_bottom, Resource.Animation.slide_out_top_to_bottom)]
    [Register("lt.program.droid.views.ProgramRecapView")]
    public class ProgramRecapView : BaseBackNavigationFragment<ProgramRecapViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.View_Program_Recap;

        /// <summary>
        /// Here the toolbars container, not the pager, is handed to the base as the scrolling view
        /// group.
        /// </summary>
        protected override int? ScrollingViewGroupId => Resource.Id.toolbars_container;

        /// <summary>
        /// Storage permissions are asked for with the same request code 11 as the tab-less recap.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // As in the tab-less recap, one request covers both permissions and uses the value of
            // PermissionType.WriteToExternalStorage as its code.
            SelfPermissionChecker permissionChecker = new SelfPermissionChecker();

            List<string> permissions = new List<string>();
            permissions.Add(Android.Manifest.Permission.ReadExternalStorage);
            permissions.Add(Android.Manifest.Permission.WriteExternalStorage);

            permissionChecker.CheckAndRequestSelfPermission(permissions, (int)PermissionType.WriteToExternalStorage);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View _view = base.OnCreateView(inflater, container, savedInstanceState);

            BindableViewPager _pager = _view.FindViewById<BindableViewPager>(Resource.Id.recapViewPager);
            TabLayoutX _tabsView = _view.FindViewById<TabLayoutX>(Resource.Id.tabLayout);

            // The layout may lack a pager, in which case tabs are not set up; when a pager exists
            // the tab layout is assumed present too.
            if (_pager != null)
            {
                // Pages get the fragment's BindingContext so each one binds to this view model's
                // data.
                _pager.Adapter = new ProgramRecapPagerAdapter(Activity.BaseContext, BindingContext);
                // Linking after the adapter is set lets the tab layout build one tab per adapter
                // page and keep the selected tab in step with swipes.
                _tabsView.SetupWithViewPager(_pager);
            }

            return _view;
        }
    }
}
