/*
 * Holds one article-category row: its title, subtitle, image name and destination link, plus two
 * fixed text styles built for every row. Each style gives every text and background state the same
 * color, so a row looks the same whether it is pressed, focused or disabled. ArticlesViewModel
 * creates three of these rows and exposes them as its list.
 */
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Main.Articles
{
    public class ArticleItemViewModel
    {
        public string Title { get; set; }

        public string SubTitle { get; set; }

        public string ImageName { get; set; }

        public string URL { get; set; }

        /// <summary>
        /// The title is size 17 with a line height of 12 and a slightly negative letter spacing.
        /// </summary>
        public XStyle TitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.White,
            Background_Focused = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
            Font = FontType.System_Regular,
            Size = 17,
            LetterSpacing = -0.1f,
            LineHeight = 12,
        };

        /// <summary>
        /// The subtitle is size 12 with a line height of 18, and LetterSpacing is left unset.
        /// </summary>
        public XStyle SubTitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Focused = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Background = AppRes.ColorGuide.White,
            Background_Focused = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
            Font = FontType.System_Regular,
            Size = 12,
            LineHeight = 18,
        };
    }
}
