/*
 * A tag label whose background color is picked once from its TagType in the constructor. Style
 * builds a new XStyle with fixed text, font and size values on every read.
 */
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Video.Enums;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Video.ViewModels
{
    public class OverviewTagViewModel : ITagViewModel
    {
        private readonly XColor _color;
        private readonly TagType _tagType;

        public OverviewTagViewModel(string text, TagType tagType)
        {
            Text = text;
            _tagType = tagType;
            // Only Category and Instructor are mapped; any other TagType leaves _color at its
            // default value.
            switch (tagType)
            {
                case TagType.Category:
                    _color = AppRes.ColorGuide.CategoryTagBg;
                    break;
                case TagType.Instructor:
                    _color = AppRes.ColorGuide.InstructorTagBg;
                    break;
            }
        }

        public string Text { get; set; }

        /// <summary>
        /// The same color is used for the normal, pressed and disabled backgrounds, so the tag does
        /// not change appearance when tapped or disabled.
        /// </summary>
        public XStyle Style
        {
            get
            {
                return new XStyle
                {
                    Text = AppRes.ColorGuide.Gray5,
                    Text_Disabled = AppRes.ColorGuide.Gray5,
                    Text_Pressed = AppRes.ColorGuide.Gray5,
                    Background = _color,
                    Background_Pressed = _color,
                    Background_Disabled = _color,
                    Size = 12,
                    Font = FontType.System_Regular,
                    LineHeight = 16,
                    BorderRadius = 2
                };
            }
        }
    }
}
