/*
 * Info interrupter with a boolean result that only adds a fixed "Continue" label for its action
 * button; all other behavior comes from the base.
 */
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters
{
    public class ProgramConfirmationInterrupterViewModel :
        InfoInterrupterViewModel<InfoInterrupterParams, BooleanInterrupterResult>
    {
        public string ActionBtnText { get; } = "Continue";
    }
}
