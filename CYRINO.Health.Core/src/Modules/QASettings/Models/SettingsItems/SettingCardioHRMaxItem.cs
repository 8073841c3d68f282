/*
 * Text row that edits QASettings.MaxCardioHR; the displayed text is always recomputed from the
 * stored int.
 */
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingCardioHRMaxItem : BaseTextSettingItem
    {
        public SettingCardioHRMaxItem()
        {
            Name = "Cardio HR Max";
        }

        public override string Value
        {
            get { return Core.QASettings.MaxCardioHR.ToString(); }
            set
            {
                int hrMin;
                // Only input that parses as an int is stored, so "-5" is accepted, while "12.5" or
                // an empty string leaves the maximum unchanged.
                if (int.TryParse(value, out hrMin))
                {
                    Core.QASettings.MaxCardioHR = hrMin;
                    RaisePropertyChanged(() => Value);
                }
            }
        }
    }
}
