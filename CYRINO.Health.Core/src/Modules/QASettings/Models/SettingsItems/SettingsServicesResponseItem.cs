/*
 * Switchable dropdown row that lets QA force a mock network status. Enabling the switch restores
 * the stored status as the selected entry, choosing an entry stores its NetworkStatus in
 * QASettings, and disabling clears the stored status to null. The switch starts on only when a
 * status is already stored.
 */
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingsServicesResponseItem : BaseSwitchableDropdownItem<BaseDropDownItem<KeyValuePair<NetworkStatus, string>>>
    {
        public SettingsServicesResponseItem()
        {
            Init();
        }

        private void Init()
        {
            DropdownCaption = "Mock status";
            Name = "Allow mock statuses";
            // IsEnabled is derived here from the stored status, so the switch starts on exactly
            // when a status is stored.
            IsEnabled = Core.QASettings.MockNetworkStatus != null;
        }

        /// <summary>
        /// Six statuses are offered, each paired with its enum name as display text; a stored
        /// status outside these six has no matching entry.
        /// </summary>
        protected override List<BaseDropDownItem<KeyValuePair<NetworkStatus, string>>> GetItems()
        {
            return new List<BaseDropDownItem<KeyValuePair<NetworkStatus, string>>>
            {
                new BaseDropDownItem<KeyValuePair<NetworkStatus, string>> {Item = new KeyValuePair<NetworkStatus, string>(NetworkStatus.NotReachable, NetworkStatus.NotReachable.ToString())},
                new BaseDropDownItem<KeyValuePair<NetworkStatus, string>> {Item = new KeyValuePair<NetworkStatus, string>(NetworkStatus.NotFound404, NetworkStatus.NotFound404.ToString())},
                new BaseDropDownItem<KeyValuePair<NetworkStatus, string>> {Item = new KeyValuePair<NetworkStatus, string>(NetworkStatus.SerializationError, NetworkStatus.SerializationError.ToString())},
                new BaseDropDownItem<KeyValuePair<NetworkStatus, string>> {Item = new KeyValuePair<NetworkStatus, string>(NetworkStatus.ServiceUnavailable, NetworkStatus.ServiceUnavailable.ToString())},
                new BaseDropDownItem<KeyValuePair<NetworkStatus, string>> {Item = new KeyValuePair<NetworkStatus, string>(NetworkStatus.Undefined, NetworkStatus.Undefined.ToString())},
                new BaseDropDownItem<KeyValuePair<NetworkStatus, string>> {Item = new KeyValuePair<NetworkStatus, string>(NetworkStatus.Unauthorized, NetworkStatus.Unauthorized.ToString())}
            };
        }

        protected override void OnEnabledSet(bool enabled)
        {
            if (enabled)
            {
                if (Core.QASettings.MockNetworkStatus != null)
                {
                    // FirstOrDefault yields null when the stored status is not in the list. When
                    // no status is stored, the selection is left as it was.
                    SelectedItem = Items.FirstOrDefault(x => x.Item.Key == Core.QASettings.MockNetworkStatus);
                }
            }
            else
            {
                Core.QASettings.MockNetworkStatus = null;
            }
        }

        protected override void OnSelectedItemSet(BaseDropDownItem<KeyValuePair<NetworkStatus, string>> item)
        {
            // Assumes a non-null item, since item.Item is read directly.
            Core.QASettings.MockNetworkStatus = item.Item.Key;
        }
    }
}
