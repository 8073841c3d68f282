/*
 * Interrupter with a boolean result that sets only a "View Sessions" button label, the primary
 * button style and an image chosen by platform, leaving the header text to the base.
 */
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters
{
    public class WeekCongratulationViewModel
        : InfoInterrupterViewModel<InfoInterrupterParams, BooleanInterrupterResult>
    {
        public WeekCongratulationViewModel()
        {
            ButtonText = "View Sessions";
            ImagePath = AppRes.Platform == PlatformType.Android ? "medal_animation" : "icon_completed_badge";
        }

        public override XStyle BtnStyle => AppRes.StyleGuide.PrimaryButtonStyle;
    }
}
