/*
 * Abstract root for every QA settings row: a display name plus a text style that derived rows may
 * override.
 */
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems
{
    public abstract class BaseSettingItem : AlbevanViewModel 
    {
        public virtual string Name { get; set; }

        /// <summary>
        /// The initializer runs per instance, so each row gets its own XStyle; overrides such as
        /// the button style replace it through the getter.
        /// </summary>
        public virtual XStyle Style { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray10,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.RobotoSlab_Regular,
            Size = 16f
        };
    }
}
