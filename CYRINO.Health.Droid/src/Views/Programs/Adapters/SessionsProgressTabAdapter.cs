/*
 * Builds the pages of a program overview pager from the type of each tab's view model. The
 * sessions and collection tabs use different layouts but both hold a list with the
 * sessions_list_recycler_view Id, and each is given a new SessionItemsAdapter. The progress tab
 * reuses the recap results layout with a ProgressItemsAdapter. The details tab only inflates and
 * binds its layout. Every list adapter shares this pager's binding context.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.ProgramDetails;

namespace CYRINO.Health.Droid.Views.Programs.Adapters
{
    public class SessionsProgressTabAdapter : MvxBindablePagerAdapter
    {
        public SessionsProgressTabAdapter(Context context) : base(context)
        {
        }

        public SessionsProgressTabAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        /// <summary>
        /// The incoming templateId is always overwritten by the layout chosen for the source type,
        /// and the chosen layout is passed to the base class for inflation and binding.
        /// </summary>
        protected override View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
        {
            View view = null;
            if (source is SessionsTabViewModel)
            {
                templateId = Resource.Layout.view_page_program_sessions;
                view = base.GetBindableView(convertView, source, parent, templateId);
                var recyclerView = view.FindViewById<MvxRecyclerViewX>(Resource.Id.sessions_list_recycler_view);
                // A new layout manager and adapter are created each time this runs for the page.
                recyclerView.SetLayoutManager(new LinearLayoutManager(Context));
                recyclerView.Adapter = new SessionItemsAdapter(BindingContext);
            }
            else if (source is CollectionTabViewModel)
            {
                templateId = Resource.Layout.view_page_program_collection;
                view = base.GetBindableView(convertView, source, parent, templateId);

                // The collection layout has to contain a view with this Id for this lookup to find
                // the list.
                var recyclerView = view.FindViewById<MvxRecyclerViewX>(Resource.Id.sessions_list_recycler_view);
                recyclerView.SetLayoutManager(new LinearLayoutManager(Context));
                recyclerView.Adapter = new SessionItemsAdapter(BindingContext);
            }
            else if (source is ProgressTabViewModel)
            {
                templateId = Resource.Layout.view_page_program_recap_results;
                view = base.GetBindableView(convertView, source, parent, templateId);
                // The same results layout and the same Id used by the recap pager, here filled by
                // the progress items adapter.
                var recyclerView = view.FindViewById<MvxRecyclerViewX>(Resource.Id.results_list_recycler_view);
                recyclerView.SetLayoutManager(new LinearLayoutManager(Context));
                recyclerView.Adapter = new ProgressItemsAdapter(BindingContext);
                
            }
            else if (source is ProgramDetailsTabViewModel)
            {
                templateId = Resource.Layout.view_page_program_details;
                // No list setup here; the layout's own bindings are all this page gets.
                view = base.GetBindableView(convertView, source, parent, templateId);
            }

            // Null when the source matches none of the four tab types.
            return view;
        }

        
    }
}
