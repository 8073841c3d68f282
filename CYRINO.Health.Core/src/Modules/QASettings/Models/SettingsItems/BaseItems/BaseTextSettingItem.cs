/*
 * Base for settings items that hold a text value subclasses may override.
 */
namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems
{
    public abstract class BaseTextSettingItem : BaseSettingItem
    {
        public virtual string Value { get; set; }
    }
}
