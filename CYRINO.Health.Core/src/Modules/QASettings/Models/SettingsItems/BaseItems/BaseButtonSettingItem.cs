/*
 * Base for settings rows shown as a button: the row caption comes from ButtonText, and the style
 * is the style guide's primary button style.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems
{
    public abstract class BaseButtonSettingItem : BaseSettingItem
    {
        public virtual ICommand ClickCommand { get; set; }

        public override XStyle Style
        {
            get { return AppRes.StyleGuide.PrimaryButtonStyle; }
        }

        public string ButtonText { get; set; }

        /// <summary>
        /// Only the getter is overridden, so assigning Name stores into the base property while
        /// reads still return ButtonText.
        /// </summary>
        public override string Name
        {
            get { return ButtonText; }
        }
    }
}
