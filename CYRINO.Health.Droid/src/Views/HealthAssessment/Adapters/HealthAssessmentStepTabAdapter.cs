/*
 * Builds every page of the health assessment step pager from one fixed layout and gives each page
 * a vertical recycler list driven by HealthAssessmentListAdapter. The base pager adapter inflates
 * the page and binds it to its source item. This class then wires the list inside the page to the
 * shared binding context.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.HealthAssessment.Adapters
{
    public class HealthAssessmentStepTabAdapter : MvxBindablePagerAdapter
    {
        Context _context;
        public HealthAssessmentStepTabAdapter(Context context) : base(context) { }
        public HealthAssessmentStepTabAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
            // Only this constructor stores the context that the list's layout manager is built
            // with.
            _context = context;
        }

        protected override View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
        {
            View inflatedView = null;
            // The template id passed in is replaced, so every page uses the step page layout
            // whatever the caller asked for.
            templateId = Resource.Layout.HealthAssessmentStepPageView;

            inflatedView = base.GetBindableView(convertView, source, parent, templateId);

            if (inflatedView != null)
            {
                var recyclerView = inflatedView.FindViewById<MvxRecyclerViewX>(Resource.Id.HealthAssessmentListView);
                if (recyclerView != null)
                {
                    // Each page gets its own layout manager and adapter, since a RecyclerView
                    // holds one of each.
                    recyclerView.SetLayoutManager(new LinearLayoutManager(_context));
                    recyclerView.SetAdapter(new HealthAssessmentListAdapter(BindingContext));
                }
            }


            return inflatedView;
        }
    }
}
