/*
 * Picks one of two row layouts for a bound goal list: rows whose item is a
 * BehaviorGoalItemViewModel are inflated from the bar layout, and every other row uses the plain
 * goal layout. GetItemViewType sorts each position into a view type, and RecyclerView then hands
 * that type to InflateViewForHolder when a new holder is needed.
 */
using Android.Support.V7.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Behaviour;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Programs.Adapters
{
    public class BehaviourGoalsAdapter : MvxRecyclerAdapterX
    {
        public BehaviourGoalsAdapter()
        {
        }

        public BehaviourGoalsAdapter(IMvxAndroidBindingContext context) : base(context)
        {
        }
        
        /// <summary>
        /// Returns 0 for behaviour goal items and 1 for anything else, including a null item, so
        /// only these two values ever reach InflateViewForHolder.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (GetItem(position) is BehaviorGoalItemViewModel) return 0;

            return 1;
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            // Stays 0 only for a view type other than 0 or 1, which GetItemViewType never returns.
            int layoutResId = 0;

            switch (viewType)
            {
                case 0:
                    layoutResId = Resource.Layout.item_goal_bar;
                    break;
                case 1:
                    layoutResId = Resource.Layout.item_goal;
                    break;
            }

            return bindingContext.BindingInflate(layoutResId, parent, false);
        }
    }
}
