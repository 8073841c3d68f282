/*
 * Text row that edits the shared Constants.ExpiryTimeSSOID as a whole number.
 */
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingSsoidTimeItem : BaseTextSettingItem
    {
        public SettingSsoidTimeItem()
        {
            Name = "SSOID expired time";
        }
        public override string Value
        {
            get { return Constants.ExpiryTimeSSOID.ToString(); }
            set
            {
                int n;
                // A failed parse leaves the expiry unchanged. On success, the notification makes
                // the field re-read the normalised number, e.g. "007" shows as "7".
                if (int.TryParse(value, out n))
                {
                    Constants.ExpiryTimeSSOID = n;
                    RaisePropertyChanged(() => Value);
                }
            }
        }
    }
}
