/*
 * A small tag label view model whose text and background colour are given at construction, with
 * the rest of its look fixed.
 */
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.ViewModels
{
    public class TagTemplateViewModel : MvxViewModel, ITagViewModel
    {
        public XStyle Style { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Size = 12,
            LineHeight = 19,
            LetterSpacing = 0.2f,
            Font = FontType.System_Regular,
            BorderRadius = 2,
        };

        /// <summary>
        /// The Style initialiser runs before this constructor body, so the per-tag background can
        /// be written into it. Each instance owns its own XStyle, so tags never share colours.
        /// Background_Disabled is left unset.
        /// </summary>
        public TagTemplateViewModel(string text, XColor backgroundColor)
        {
            Text = text;
            Style.Background = backgroundColor;
            Style.Background_Pressed = backgroundColor;
        }

        public string Text { get; set; }
    }
}
