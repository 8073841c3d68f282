/*
 * One dated row in a measurement history list. It holds the formatted value text, an enabled flag,
 * and fixed text styles whose value size depends on the platform.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.MeasureItems
{
    public class MeasureHistoryItemViewModel : BaseMeasureHistoryItemViewModel
    {
        private string _measureValue;
        /// <summary>
        /// Starts disabled. The history screen's IsRefreshing setter enables it once the list is
        /// built.
        /// </summary>
        private bool _isEnabled = false;

        public virtual string MeasureValue
        {
            // Commas become dots on read, so "72,5" followed by the unit is displayed as "72.5"
            // followed by the unit.
            get => _measureValue?.Replace(",", ".");
            set => SetProperty(ref _measureValue, value);
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        public XStyle NameStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 17f,
            Text = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
        };

        public virtual XStyle MeasureValueStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = AppRes.Platform == PlatformType.Android ? 12 : 17,
            Text = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Focused = AppRes.ColorGuide.Gray5,
        };
    }
}
