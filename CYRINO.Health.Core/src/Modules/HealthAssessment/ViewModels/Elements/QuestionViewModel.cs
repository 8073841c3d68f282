/*
 * The question heading shown at the top of a step, in light RobotoSlab at size 21 on a transparent
 * background.
 */
using CYRINO.Health.Core.Resources;
namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Elements
{
    public class QuestionViewModel : BaseHAItem
    {
        public override XStyle Style { get; } = new XStyle
        {
			Background = AppRes.ColorGuide.Transparent,
			Background_Pressed = AppRes.ColorGuide.Transparent,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.RobotoSlab_Light,
            Size = 21
        };

        /// <summary>
        /// Always false, so the heading never counts as an answer when enabling Next or building
        /// the posted field.
        /// </summary>
        public override bool IsValueSet => false;

        public string Text { get; set; }
    }
}
