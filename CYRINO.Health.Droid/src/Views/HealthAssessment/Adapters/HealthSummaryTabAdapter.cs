/*
 * Builds the pages of the health summary pager and chooses each page's layout from the type of its
 * view model. A results view model gets the results page with a HealthResultsListAdapter on its
 * list. A recommendations view model gets the recommendations page with a
 * HealthRecommendListAdapter. The base adapter inflates and binds each page, and this class swaps
 * in the template and attaches the list adapter afterwards.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Recommendations;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Result;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.HealthAssessment.Adapters
{
	public class HealthSummaryTabAdapter : MvxBindablePagerAdapter
	{		
        public HealthSummaryTabAdapter(Context context) : base(context) { }
        public HealthSummaryTabAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext) { }

        protected override View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
        {
            View inflatedView = null;
            // A source of any other type inflates nothing, and the method returns null.
            if (source is HealthAssessmentSummaryResultsViewModel)
            {
                templateId = Resource.Layout.HealthAssessmentSummaryResultsPagerView;
                inflatedView = base.GetBindableView(convertView, source, parent, templateId);
                // The list is looked up inside the page just inflated, so the adapter goes onto
                // that page's own list and shares the pager's binding context.
                var resultsRecyclerView = MvxRecyclerViewX.FindView(inflatedView, Resource.Id.results_list, Context);
                resultsRecyclerView.Adapter = new HealthResultsListAdapter(BindingContext);
            }
            else if (source is HealthAssessmentSummaryRecommendationsViewModel)
            {
                templateId = Resource.Layout.HealthAssessmentSummaryRecommendationsPagerView;
                inflatedView = base.GetBindableView(convertView, source, parent, templateId);
                var recommendRecyclerView = MvxRecyclerViewX.FindView(inflatedView, Resource.Id.recommendations_list, Context);
                recommendRecyclerView.Adapter = new HealthRecommendListAdapter(BindingContext);
            }

            return inflatedView;
        }
	}
}
