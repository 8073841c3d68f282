/*
 * Info interrupter with a boolean result, a green button that darkens when pressed, a translucent
 * gray backdrop, a flag animation image and a "Return to Session" button label. Everything else
 * comes from the base interrupter.
 */
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters
{
    public class GoalSetConfirmationViewModel : InfoInterrupterViewModel<InfoInterrupterParams, BooleanInterrupterResult>
    {
        public override XStyle BtnStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Green,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Disabled = AppRes.ColorGuide.Gray9,

            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,

            BorderRadius = 3,
            Font = FontType.System_Regular,
            Size = 16,
            LineHeight = 16,
            LetterSpacing = 0.6f
        };

        public override XColor BackgroundColor { get; } = AppRes.ColorGuide.Gray2Alpha;

        public GoalSetConfirmationViewModel()
        {
            // Image and button text are set in the constructor, so they are in place before the
            // base interrupter's lifecycle uses them.
            ImagePath = "flag_animation";
            ButtonText = "Return to Session";
        }
    }
}
