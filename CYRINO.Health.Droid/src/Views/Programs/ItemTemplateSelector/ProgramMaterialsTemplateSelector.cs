/*
 * Picks the row layout for a program's materials list. It reuses the daily task header and item
 * layouts and adds a recap info header layout, and view types 0 to 2 must line up between the two
 * methods.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Materials.Items;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace CYRINO.Health.Droid.Views.Programs.ItemTemplateSelector
{
    public class ProgramMaterialsTemplateSelector : MvxTemplateSelector<BaseListItemElementViewModel>
    {

        public override int GetItemLayoutId(int fromViewType)
        {
            switch (fromViewType)
            {
                case 0: // ProgramMaterialsListItemHeaderViewModel
                    return Resource.Layout.program_daily_task_list_item_header;
                case 1: // ProgramRecapTaskListItemViewModel
                    return Resource.Layout.program_daily_task_list_item;
                case 2: // RecapInfoHeaderItemViewModel
                    return Resource.Layout.program_recap_list_item_recap_info_header;
                default:
                    return -1;
            }
        }

        protected override int SelectItemViewType(BaseListItemElementViewModel forItemObject)
        {
            // The first matching type wins. Any other item, null included, gets -1, for which
            // GetItemLayoutId also returns -1.
            if (forItemObject is ProgramMaterialsListItemHeaderViewModel) return 0;
            if (forItemObject is ProgramRecapTaskListItemViewModel) return 1;
            if (forItemObject is RecapInfoHeaderItemViewModel) return 2;
            return -1;
        }

    }
}
