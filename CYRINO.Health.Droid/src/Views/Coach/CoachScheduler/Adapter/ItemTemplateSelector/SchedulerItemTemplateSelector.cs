/*
 * Maps scheduler list items to RecyclerView view types and each view type to its layout. Time-slot
 * view models get type 0 and the date slot layout, and bubble hint view models get type 1 and the
 * label layout. SchedulerRecyclerAdapter compares against ScheduleBubble to find the bubble row,
 * so these constants and that check must stay in step.
 */
using System;

using CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler;
using CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler.Abstractions;

using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace CYRINO.Health.Droid.Views.Coach.CoachScheduler.Adapter.ItemTemplateSelector
{
    public class SchedulerItemTemplateSelector : MvxTemplateSelector<ISchedulerTimeSlotItem>
    {
        /// <summary>
        /// View type values returned by SelectItemViewType and read back by GetItemLayoutId; the
        /// recycler passes them between the two.
        /// </summary>
        public const int ScheduleTimeSlot = 0;
        public const int ScheduleBubble = 1;

        public override int GetItemLayoutId(int fromViewType)
        {
            switch (fromViewType)
            {
                case ScheduleTimeSlot:
                    return Resource.Layout.view_date_slot_item;
                case ScheduleBubble:
                    return Resource.Layout.view_date_slot_label_item;
                default:
                    // Reached by any view type other than the two constants.
                    throw new ArgumentOutOfRangeException("Wrong ItemType");
            }
        }

        protected override int SelectItemViewType(ISchedulerTimeSlotItem forItemObject)
        {
            // Type checks run in order against the concrete view model classes, so an item that is
            // neither class falls through to -1.
            if (forItemObject is SchedulerTimeSlotItemViewModel)
                return ScheduleTimeSlot;
            else if (forItemObject is SchedulerBubbleHintViewModel)
                return ScheduleBubble;
            // -1 matches neither constant, so a layout lookup for it ends in the default branch
            // above.
            return -1;
        }
    }
}
