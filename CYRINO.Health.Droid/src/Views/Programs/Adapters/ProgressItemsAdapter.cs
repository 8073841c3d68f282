/*
 * Shows a program progress list that mixes six kinds of rows, each with its own layout.
 * GetItemViewType turns the item's view-model type into one of the six constants, and
 * InflateViewForHolder maps that constant to a layout resource. A null item or an unknown type
 * both fall back to the header layout, so every position yields an inflatable view type.
 */
using Android.Support.V7.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Programs.Adapters
{
    public class ProgressItemsAdapter : MvxRecyclerAdapterX
    {
        /// <summary>
        /// These values are handed to RecyclerView as view types. Both switches depend on them, so
        /// a change must keep them distinct and update both places.
        /// </summary>
        private const int GoalItem = 0;
        private const int HeaderItem = 1;
        private const int MeasureItem = 2;
        private const int WeekGoalItem = 3;
        private const int RunItem = 4;
        private const int ChartItem = 5;

        public ProgressItemsAdapter()
        {
        }

        public ProgressItemsAdapter(IMvxAndroidBindingContext context) : base(context)
        {
        }

        public override int GetItemViewType(int position)
        {
            var collectionItem = GetItem(position);

            // An empty slot is drawn with the header layout.
            if (collectionItem == null)
                return HeaderItem;

            // Cases are tested top to bottom, so an item that matches more than one type gets the
            // first matching constant.
            switch (collectionItem)
            {
                case ProgramGoalItemViewModel _:
                    return GoalItem;
                case ProgressHeaderItemViewModel _:
                    return HeaderItem;
                case BaseMeasureProgressItemViewModel _:
                    return MeasureItem;
                case ProgressWeekItemViewModel _:
                    return WeekGoalItem;
                case ProgressRunItemViewModel _:
                    return RunItem;
                case ChartItemViewModel _:
                    return ChartItem;
            }

            // Item types not listed above also fall back to the header layout.
            return HeaderItem;
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType,
            IMvxAndroidBindingContext bindingContext)
        {
            // Keeps 0 only for a view type outside the six constants, which GetItemViewType never
            // returns.
            int layoutResId = 0;

            switch (viewType)
            {
                case GoalItem:
                    layoutResId = Resource.Layout.item_program_progress_goal;
                    break;
                case HeaderItem:
                    layoutResId = Resource.Layout.item_program_progress_header;
                    break;
                case MeasureItem:
                    layoutResId = Resource.Layout.item_program_progress_measure;
                    break;
                case WeekGoalItem:
                    layoutResId = Resource.Layout.item_program_progress_week_goal;
                    break;
                case RunItem:
                    layoutResId = Resource.Layout.item_program_progress_run;
                    break;
                case ChartItem:
                    layoutResId = Resource.Layout.item_program_progress_charts;
                    break;
            }

            return bindingContext.BindingInflate(layoutResId, parent, false);
        }
    }
}
