/*
 * Caption row that shows the given text as small gray system-font text, the same gray in pressed
 * and disabled states; it has no button or command.
 */
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections
{
    public class SectionCaptionItemViewModel : BaseListItemViewModel
    {
        public SectionCaptionItemViewModel(string text) : base()
        {
            Text = text;
        }

        public override XStyle TextStyle
        {
            get
            {
                // A new XStyle is built on every read.
                return new XStyle()
                {
                    Font = FontType.System_Regular,
                    Size = 12f,
                    Text = AppRes.ColorGuide.Gray5,
                    Text_Pressed = AppRes.ColorGuide.Gray5,
                    Text_Disabled = AppRes.ColorGuide.Gray5
                };
            }
        }
    }
}
