/*
 * Shows the program recap as a single vertical list with no tabs. OnCreate asks for external
 * storage read and write access before any view exists. OnCreateView then sets up the sessions
 * recycler with a linear layout manager, a template selector that picks each row's layout and an
 * adapter that shares the fragment's binding context. The fragment is placed in the root
 * navigation screen's root frame, using top to bottom slide animations for enter, exit and back.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Services;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Programs.Adapters;
using CYRINO.Health.Droid.Views.Programs.ItemTemplateSelector;
using MvvmCross.Droid.Support.V7.RecyclerView;
using System.Collections.Generic;


namespace CYRINO.Health.Droid.Views.Programs
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.root_frame, true, Resource.Animation.slide_in_top_to_bottom, Resource.Animation.slide_out_top_to_bottom, Resource.Animation.slide_in_top_to_bottom, Resource.Animation.slide_out_top_to_bottom)]
    [Register("lt.program.droid.views.ProgramRecapNoTabsView")]
    public class ProgramRecapNoTabsView : BaseBackNavigationFragment<ProgramRecapNoTabsViewModel>
    {
        /// <summary>
        /// Both fields are set in OnCreateView each time the view is built and are not cleared in
        /// this class.
        /// </summary>
        private View _view;
        private MvxRecyclerViewX _recycler;

        protected override int FragmentLayoutId { get; } = Resource.Layout.programrecapnotabs_fragment;
        /// <summary>
        /// The base fragment is given the same recycler id that OnCreateView configures as its
        /// scrolling view group.
        /// </summary>
        protected override int? ScrollingViewGroupId { get; set; } = Resource.Id.sessionsRecycler;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = base.OnCreateView(inflater, container, savedInstanceState);
                     
            _recycler = _view.FindViewById<MvxRecyclerViewX>(Resource.Id.sessionsRecycler);
            // A RecyclerView lays out no rows until it has a layout manager, so one is set before
            // the adapter.
            _recycler.SetLayoutManager(new LinearLayoutManager(Context));
            _recycler.ItemTemplateSelector = new ProgramMaterialsTemplateSelector();
            // The adapter gets BindingContext so rows bind against this fragment's view model
            // data, and the selector set above picks the template for each row.
            _recycler.Adapter = new ProgramRecapNoTabsMaterialsRecyclerAdapter(BindingContext);
            // Fixed size means adapter changes do not resize the list itself, which skips a
            // relayout of the parent.
            _recycler.HasFixedSize = true;                                           
                       
            return _view;
        }

        /// <summary>
        /// Storage read and write are requested each time the fragment is created, with request
        /// code 11; the result is not handled here.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A new checker is made on every call, so the fragment keeps no permission state
            // between creations.
            SelfPermissionChecker permissionChecker = new SelfPermissionChecker();

            List<string> permissions = new List<string>();
            permissions.Add(Android.Manifest.Permission.ReadExternalStorage);
            permissions.Add(Android.Manifest.Permission.WriteExternalStorage);

            permissionChecker.CheckAndRequestSelfPermission(permissions, (int)PermissionType.WriteToExternalStorage);
        }

    }
}
