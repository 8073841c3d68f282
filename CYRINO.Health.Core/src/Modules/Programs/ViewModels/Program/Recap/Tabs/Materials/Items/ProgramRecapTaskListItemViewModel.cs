/*
 * Row type for recap materials that adds nothing to BaseTaskListItemViewModel.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Materials.Items
{
    public class ProgramRecapTaskListItemViewModel : BaseTaskListItemViewModel
    {
    }
}
