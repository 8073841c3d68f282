/*
 * Recycler adapter for the home active goals list. It maps each bound item to one of two layouts
 * by its view model type and wraps every row in ActiveGoalViewHolder, giving the swipe callback
 * foreground and background layers. The copy item is stretched to the full screen width.
 */
using Android.Support.V7.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace CYRINO.Health.Droid.Views.Main.Adapters
{
    public class HomeActiveGoalsAdapter : MvxRecyclerAdapter
    {
        private const int UpToThreeGoalsCopyItem = 0;
        private const int GoalTrackingItem = 1;

        public HomeActiveGoalsAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        /// <summary>
        /// Items of any other type get -1, which InflateViewForHolder's switch does not match.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (GetItem(position) is UpToThreeGoalsCopyItemViewModel)
                return UpToThreeGoalsCopyItem;

            if (GetItem(position) is HomeTrackGoalItemViewModel)
                return GoalTrackingItem;

            return -1;
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            int layoutId = 0;
            switch (viewType)
            {
                case UpToThreeGoalsCopyItem:
                    View upToThreeGoalsCopy = bindingContext.BindingInflate(Resource.Layout.item_home_up_to_three_goals_copy, parent, false);
                    // Replaces the layout's own width with the display width in pixels, so the
                    // copy spans the screen. RequestLayout makes the new width take effect.
                    upToThreeGoalsCopy.LayoutParameters.Width = parent.Resources.DisplayMetrics.WidthPixels;
                    upToThreeGoalsCopy.RequestLayout();

                    return upToThreeGoalsCopy;
                case GoalTrackingItem:
                    layoutId = Resource.Layout.item_goal_tracking;
                    break;
            }

            return bindingContext.BindingInflate(layoutId, parent, false);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder gets its own binding context, sharing the adapter's layout inflater
            // holder and starting with a null source until it is bound.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder, null);

            // Click and LongClick are copied from the adapter when the holder is created, so the
            // holder keeps the commands set at that moment.
            return new ActiveGoalViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
            {
                Click = ItemClick,
                LongClick = ItemLongClick
            };
        }
    }
}
