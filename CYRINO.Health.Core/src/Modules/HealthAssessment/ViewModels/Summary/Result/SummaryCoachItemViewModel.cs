/*
 * Row that shows one coach message as read-only text, styled as small grey system text.
 */
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Result
{
    public class SummaryCoachItemViewModel: AlbevanViewModel
    {
        public string CoachComment { get; }

        public XStyle CoachCommentStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 14f,
            LetterSpacing = 0.2f,
            LineHeight = 21f
        };

        /// <summary>
        /// The message is set once here and cannot change afterwards.
        /// </summary>
        public SummaryCoachItemViewModel(string coachComment)
        {
            CoachComment = coachComment;
        }
    }
}
