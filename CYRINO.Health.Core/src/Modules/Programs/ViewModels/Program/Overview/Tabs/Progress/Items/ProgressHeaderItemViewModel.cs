/*
 * Section header row in the progress list: a settable name plus a fixed style of 12-point Gray5
 * text on a Gray12 background in the RobotoSlab light font.
 */
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items
{
    public class ProgressHeaderItemViewModel : BaseProgressItemViewModel
    {
        public string Name { get; set; }

        public XStyle Style { get; } = new XStyle
        {
            Size = 12,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Background = AppRes.ColorGuide.Gray12,
            Background_Pressed = AppRes.ColorGuide.Gray12,
            LineHeight = 12,
            Font = FontType.RobotoSlab_Light,
        };
    }
}
