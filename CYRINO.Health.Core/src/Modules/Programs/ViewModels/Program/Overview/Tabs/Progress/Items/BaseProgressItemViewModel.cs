/*
 * Abstract base for the progress list item types, which lets the progress tab hold them in one
 * list; it adds only a protected constructor.
 */
using System;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items
{
    public abstract class BaseProgressItemViewModel : AlbevanViewModel
    {
        protected BaseProgressItemViewModel()
        {
        }
    }
}
