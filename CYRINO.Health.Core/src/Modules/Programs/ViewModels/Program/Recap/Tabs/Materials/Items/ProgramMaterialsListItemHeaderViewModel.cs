/*
 * Header row for one session group in the recap materials list; passes the group name to its base.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Materials.Items
{
    public class ProgramMaterialsListItemHeaderViewModel : TaskListItemHeaderViewModel
    {
        public ProgramMaterialsListItemHeaderViewModel(string sessionName) : base(sessionName)
        {
        }
    }
}
