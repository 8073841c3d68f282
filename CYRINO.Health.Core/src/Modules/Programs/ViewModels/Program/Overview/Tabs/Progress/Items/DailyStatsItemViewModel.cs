/*
 * Plain progress list item holding a session id, its order, a behavior goal status and whether it
 * is the last entry, all set by the caller; the connector color is fixed to Gray11.
 */
using System;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.NavigationModels;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items
{
    public class DailyStatsItemViewModel : BaseProgressItemViewModel
    {
        public Guid SessionId { get; set; }
        public int Order { get; set; }
        public BehaviorGoalStatus Status { get; set; }

        public bool IsLast { get; set; }

        public XColor ConnectorColor => AppRes.ColorGuide.Gray11;
    }
}
