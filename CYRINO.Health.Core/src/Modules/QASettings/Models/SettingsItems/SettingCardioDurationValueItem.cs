/*
 * Text row that shows and edits QASettings.CardioDuration as a whole number.
 */
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingCardioDurationValueItem : BaseTextSettingItem
    {
        public SettingCardioDurationValueItem()
        {
            Name = "Cardio Duration (min)";
        }

        public override string Value
        {
            get { return Core.QASettings.CardioDuration.ToString(); }
            set
            {
                int casrdioDuration;
                // Input that is not an int, such as "abc" or "3000000000", is ignored without
                // notification; " 15 " parses to 15, and the row then reads back "15".
                if (int.TryParse(value, out casrdioDuration))
                {
                    Core.QASettings.CardioDuration = casrdioDuration;
                    RaisePropertyChanged(() => Value);
                }
            }
        }
    }
}
