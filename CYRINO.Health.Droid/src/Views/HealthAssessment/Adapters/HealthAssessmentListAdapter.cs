/*
 * Picks a row layout for each item of the health assessment list from the item's view-model type,
 * so one recycler list can mix question headers, single-select buttons, checkboxes and titled
 * single-select lists. GetItemViewType maps each item to a number from 0 to 4. MvxRecyclerAdapter
 * passes that number back into InflateViewForHolder, which inflates the matching layout through
 * the binding context so the row binds to its item.
 */
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Elements;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace CYRINO.Health.Droid.Views.HealthAssessment.Adapters
{
    public class HealthAssessmentListAdapter : MvxRecyclerAdapter
    {
        public HealthAssessmentListAdapter() { }
        public HealthAssessmentListAdapter(IMvxAndroidBindingContext context) : base(context) { }

        /// <summary>
        /// The first test that matches wins, so if one of these view-model types derives from
        /// another, the order of the checks decides which layout is used.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var item = GetItem(position);

            if (item is QuestionViewModel)
            {
                // Header
                return 0;
            }
            else if (item is SingleSelectButtonViewModel)
            {
                // Single select buttons
                return 1;
            }
            else if (item is MultiSelectViewModel)
            {
                // Checkboxes
                return 3;
            }
            else if (item is SingleSelectWithTitleViewModel)
            {
                //Single array list with title column
                return 4;
            }
            else
            {
                // Any item not matched above, null included, gets type 2, which inflates the
                // multi-selection layout. MultiSelectViewModel items get type 3 instead.
                return 2;
            }
        }

        protected override Android.Views.View InflateViewForHolder(Android.Views.ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            Android.Views.View inflateView = null;

            // Each branch handles one number returned by GetItemViewType, and any other number
            // leaves inflateView null. Passing false for attachToRoot lets the recycler add the
            // row itself.
            if (viewType == 0)
            {
                inflateView = bindingContext.BindingInflate(Resource.Layout.HealthAssessmentListQuestionView, parent, false);
            }
            else if (viewType == 1)
            {
                inflateView = bindingContext.BindingInflate(Resource.Layout.HealthAssessmentListSingleSelectionView, parent, false);
            }
            else if (viewType == 2)
            {
                inflateView = bindingContext.BindingInflate(Resource.Layout.HealthAssessmentListMultiSelectionView, parent, false);
            }
            else if (viewType == 3)
            {
                inflateView = bindingContext.BindingInflate(Resource.Layout.HealthAssessmentListCheckBoxView, parent, false);
            }
            else if (viewType == 4)
            {
                inflateView = bindingContext.BindingInflate(Resource.Layout.HealthAssessmentSingleSelectTitleListView, parent, false);
            }

            return inflateView;
        }
    }
}
