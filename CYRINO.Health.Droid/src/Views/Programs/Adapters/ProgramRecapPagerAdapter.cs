/*
 * Builds the pages of a program recap pager from the type of each page's view model. A results tab
 * gets the results page with a linear list of progress items. A materials tab gets the library
 * page with a linear list that uses the materials template selector and header margin adapter.
 * Both lists share this pager's binding context, so their rows bind within it.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Materials;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Results;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Adapters;
using CYRINO.Health.Droid.Views.Programs.ItemTemplateSelector;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Programs.Adapters
{
    public class ProgramRecapPagerAdapter : MvxBindablePagerAdapter
    {
        public ProgramRecapPagerAdapter(Context context) : base(context)
        {
        }

        public ProgramRecapPagerAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        /// <summary>
        /// The incoming templateId is ignored and replaced according to the source type. The base
        /// class then inflates and binds that layout, and the list inside it is configured
        /// afterwards.
        /// </summary>
        protected override View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
        {
            View view = null;
            if (source is ProgramResultsTabViewModel)
            {
                templateId = Resource.Layout.view_page_program_recap_results;
                view = base.GetBindableView(convertView, source, parent, templateId);
                var recyclerView = view.FindViewById<MvxRecyclerViewX>(Resource.Id.results_list_recycler_view);
                // A new layout manager and a new adapter are created each time this runs for a
                // page.
                recyclerView.SetLayoutManager(new LinearLayoutManager(Context));
                recyclerView.Adapter = new ProgressItemsAdapter(BindingContext);
            }
            else if (source is ProgramMaterialsTabViewModel)
            {
                templateId = Resource.Layout.view_page_library;
                view = base.GetBindableView(convertView, source, parent, templateId);
                var recyclerView = view.FindViewById<MvxRecyclerViewX>(Resource.Id.library_list_recycler_view);
                recyclerView.SetLayoutManager(new LinearLayoutManager(Context));
                // The selector must be set as well as the adapter, because it chooses the layout
                // for each materials row.
                recyclerView.ItemTemplateSelector = new ProgramMaterialsTemplateSelector();
                recyclerView.Adapter = new ProgramMaterialsRecyclerAdapter(BindingContext);
            }

            // Stays null for any source that is neither a results tab nor a materials tab.
            return view;
        }
    }
}
