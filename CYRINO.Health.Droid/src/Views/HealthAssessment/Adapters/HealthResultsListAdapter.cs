/*
 * Recycler adapter for the health assessment results list. It picks one of four view types by each
 * item's view model class and inflates the matching layout with binding. Unmatched items and view
 * types without a case both fall back to the plain result item and view_result_item.
 */
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Result;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;

using Android.Views;

namespace CYRINO.Health.Droid.Views.HealthAssessment.Adapters
{
    public class HealthResultsListAdapter : MvxRecyclerAdapter
    {
        /// <summary>
        /// Values double as RecyclerView view types; ResultItem also serves as the fallback.
        /// </summary>
        private enum ExtendedItemType
        {
            ResultItem = 0,
            ResultGender = 1,
            ResultButtonItem = 2,
            ResultCoach = 3
        }

        public HealthResultsListAdapter() {}
        public HealthResultsListAdapter(IMvxAndroidBindingContext context) : base(context)
        {
        }

        public override int GetItemViewType(int position)
        {
            // Checks run in order and the first matching class decides the type.
            var item = this.GetItem(position);
            if (item is SummaryResultsItemViewModel)
                return (int)ExtendedItemType.ResultItem;
            if (item is SummaryGenderItemViewModel)
                return (int)ExtendedItemType.ResultGender;
            if (item is SummaryButtonItemViewModel)
                return (int)ExtendedItemType.ResultButtonItem;
            if (item is SummaryCoachItemViewModel)
                return (int)ExtendedItemType.ResultCoach;
            // Items of any other class are treated as plain result items.
            return (int)ExtendedItemType.ResultItem;
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            // Covers ResultItem, which has no case of its own, and any unknown view type.
            var layoutId = Resource.Layout.view_result_item;
            switch (viewType)
            {
                case (int)ExtendedItemType.ResultGender:
                    layoutId = Resource.Layout.view_result_gender_item;
                    break;
                case (int)ExtendedItemType.ResultButtonItem:
                    layoutId = Resource.Layout.view_result_button_item;
                    break;
                case (int)ExtendedItemType.ResultCoach:
                    layoutId = Resource.Layout.view_result_coach_item;
                    break;
            }

            // attachToRoot is false because RecyclerView attaches the holder's view itself.
            return bindingContext.BindingInflate(layoutId, parent, false);
        }
    }
}
