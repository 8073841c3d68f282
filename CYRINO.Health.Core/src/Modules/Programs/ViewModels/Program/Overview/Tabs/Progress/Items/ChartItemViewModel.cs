/*
 * Progress list item that carries only a settable list of run history values as doubles.
 */
using System;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items
{
    public class ChartItemViewModel : BaseProgressItemViewModel
    {
        public List<double> RunHistoryItems { get; set; }
    }
}
