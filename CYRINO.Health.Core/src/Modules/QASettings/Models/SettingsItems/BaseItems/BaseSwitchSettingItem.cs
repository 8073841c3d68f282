/*
 * Base for settings items that hold an on/off value subclasses may override.
 */
namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems
{
    public abstract class BaseSwitchSettingItem : BaseSettingItem
    {
        public virtual bool Value { get; set; }
    }
}
