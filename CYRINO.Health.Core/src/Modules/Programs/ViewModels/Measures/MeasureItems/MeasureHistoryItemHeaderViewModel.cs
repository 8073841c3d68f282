/*
 * A header row for the measure history list that adds only a fixed name style: 12-point Roboto
 * Slab Light, in the same gray for every state.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.MeasureItems
{
    public class MeasureHistoryItemHeaderViewModel : BaseMeasureHistoryItemViewModel
    {
        public XStyle NameStyle { get; } = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = 12,            
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Text_Focused = AppRes.ColorGuide.Gray5,
        };
    }
}
