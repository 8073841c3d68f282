/*
 * Congratulation interrupter with a boolean result, fixed header and button texts, and the primary
 * button style. Its image depends on the platform: an animation name on Android and a badge icon
 * elsewhere.
 */
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters
{
    public class TaskCheerMessageViewModel
        : InfoInterrupterViewModel<InfoInterrupterParams, BooleanInterrupterResult>
    {
        public TaskCheerMessageViewModel()
        {
            TextHeader = "Congrats!";
            ButtonText = "Keep it going";
            ImagePath = AppRes.Platform == PlatformType.Android ? "medal_animation" : "icon_completed_badge";
        }

        public override XStyle BtnStyle => AppRes.StyleGuide.PrimaryButtonStyle;
    }
}
