/*
 * Wraps one value of type T as a dropdown entry, with a text style like the base setting row's but
 * using the system font.
 */
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems
{
    public class BaseDropDownItem<T> : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Item is a plain auto-property that raises no change notification, so it is set when the
        /// entry is created.
        /// </summary>
        public T Item { get; set; }

        public XStyle Style { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray10,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 16f
        };
    }
}
