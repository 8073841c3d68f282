namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems
{
    /// <summary>
    /// A settings row shown as a dropdown.
    /// </summary>
    public interface IDropdownItem
    {
    }
}
