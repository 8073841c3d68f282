/*
 * Applies week details placement rules to a read-only task list before the normal binding runs.
 * Each bind checks the item's type: headers get header placement, read-only task items get list
 * item placement, and other rows get neither.
 */
using Android.Support.V7.Widget;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;
using CYRINO.Health.Droid.Views.Adapters;
using CYRINO.Health.Droid.Views.Programs.Adapters.WeekDetails;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Programs.Adapters.WeekDetails
{
    public class WeekDetailsReadOnlyRecyclerAdapter : MvxRecyclerAdapterX
    {
        /// <summary>
        /// The builder keeps no state of its own, so one instance can serve every bind.
        /// </summary>
        private readonly WeekDetailsLayoutBuilder _layoutBuilder = new WeekDetailsLayoutBuilder();

        public WeekDetailsReadOnlyRecyclerAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = GetItem(position);
            // Placement runs before the base binding, so the margin and spacer changes are applied
            // on every bind of a recycled holder.
            if (item is TaskListItemHeaderViewModel)
            {
                _layoutBuilder.SetHeaderPlacement(holder, position);
            }
            else if (item is TaskListItemReadOnlyViewModel)
            {
                _layoutBuilder.SetListItemPlacement(holder, position);
            }

            base.OnBindViewHolder(holder, position);
        }
    }
}
