/*
 * Picks the row layout for the measures history list. Today rows, header rows and ordinary history
 * rows each get their own view type and layout.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.MeasureItems;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace CYRINO.Health.Droid.Views.Programs.ItemTemplateSelector
{
    public class MeasureHistoryTemplateSelector : MvxTemplateSelector<BaseMeasureHistoryItemViewModel>
    {
        public override int GetItemLayoutId(int fromViewType)
        {
            switch (fromViewType)
            {
                case 0: // MeasureHistoryItemViewModel
                    return Resource.Layout.program_measures_history_list_item;
                case 1: // MeasureHistoryItemHeaderViewModel
                    return Resource.Layout.program_measures_history_header_list_item;
                case 2: // MeasureHistoryItemTodayViewModel
                    return Resource.Layout.program_measures_history_today_list_item;
                default:
                    // -1 is not a valid layout id. SelectItemViewType returns it for items, null
                    // included, that are of none of the three types.
                    return -1;
            }
        }

        protected override int SelectItemViewType(BaseMeasureHistoryItemViewModel forItemObject)
        {
            // The most specific type is checked first. If a today or header view model derives
            // from MeasureHistoryItemViewModel, this order keeps it off the ordinary row layout.
            if (forItemObject is MeasureHistoryItemTodayViewModel) return 2;
            if (forItemObject is MeasureHistoryItemHeaderViewModel) return 1;
            if (forItemObject is MeasureHistoryItemViewModel) return 0;
            return -1;
        }
    }
}
