/*
 * Row for one summary result, made of a title and a description. Both are read-only once built,
 * and the row supplies title, body text and coach comment styles.
 */
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Result
{
    public class SummaryResultsItemViewModel: MvxViewModel
    {
        public string Description { get; }

        public string Title { get; }

        public XStyle TitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Size = 17f,
            LetterSpacing = 0.61f,
            Font = FontType.System_Regular,
            LineHeight = 12f
        };

        public XStyle TextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Background = AppRes.ColorGuide.Transparent,
            Size = 14f,
            LetterSpacing = 0.2f,
            Font = FontType.System_Regular,
            LineHeight = 21f
        };

        /// <summary>
        /// The same settings as the coach row's comment style, so comment text looks alike in both
        /// rows.
        /// </summary>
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
        /// The arguments come description first, then title, which is the reverse of how they are
        /// shown; callers that swap them will show the text in the wrong places.
        /// </summary>
        public SummaryResultsItemViewModel(string description, string title)
        {
            Description = description;
            Title = title;
        }
    }
}
