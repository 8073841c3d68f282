/*
 * Chooses a RecyclerView layout for each daily task list item. SelectItemViewType turns the item's
 * view model type into one of eight view type numbers, and GetItemLayoutId turns that number into
 * a layout.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace CYRINO.Health.Droid.Views.Programs.ItemTemplateSelector
{
    public class DailyTaskItemTemplateSelector : MvxTemplateSelector<BaseListItemElementViewModel>
    {
        private const int VotableItem = 0;
        private const int AutocompleteItem = 1;
        private const int HeaderItem = 2;
        private const int RecoveryItem = 3;
        private const int RunItem = 4;
        private const int CompleteProgramItem = 5;
        private const int RecipeItem = 6;
        private const int ReadOnlyItem = 7;

        public override int GetItemLayoutId(int fromViewType)
        {
            switch (fromViewType)
            {
                case VotableItem:
                    return Resource.Layout.program_daily_task_list_item_votable;
                // Autocomplete, complete-program, recipe and read-only items share the plain task
                // layout while keeping separate view types.
                case AutocompleteItem:
                case CompleteProgramItem:
                case RecipeItem:
                case ReadOnlyItem:
                    return Resource.Layout.program_daily_task_list_item;
                case HeaderItem:
                    return Resource.Layout.program_daily_task_list_item_header;
                case RecoveryItem:
                    return Resource.Layout.program_daily_task_list_item_recovery;
                case RunItem:
                    return Resource.Layout.program_daily_task_list_item_run;
                default:
                    // An unknown item gets -1 from SelectItemViewType and -1 here as well, which
                    // is not a valid layout id.
                    return -1;
            }
        }

        protected override int SelectItemViewType(BaseListItemElementViewModel forItemObject)
        {
            // Checks run in this order and the first match wins, so an item that is of more than
            // one listed type through inheritance gets the earliest one. For example, a read-only
            // item that is also votable gets ReadOnlyItem and the plain layout.
            if (forItemObject is TaskListItemReadOnlyViewModel) return ReadOnlyItem;
            if (forItemObject is TaskListItemVotableViewModel) return VotableItem;
            if (forItemObject is TaskListItemHeaderViewModel) return HeaderItem;
            if (forItemObject is TaskListItemRecoveryViewModel) return RecoveryItem;
            if (forItemObject is TaskListItemTrainingRunViewModel) return RunItem;
            if (forItemObject is TaskListItemRecipeViewModel) return RecipeItem;
            if (forItemObject is TaskListItemAutocompleteViewModel) return AutocompleteItem;
            if (forItemObject is TaskListItemCompleteProgram) return CompleteProgramItem;
            return -1;
        }
    }
}
