/*
 * Text row for QASettings.MinCardioHR, read back from the stored int on each get.
 */
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingCardioHRMinItem : BaseTextSettingItem
    {
        public SettingCardioHRMinItem()
        {
            Name = "Cardio HR Min";
        }

        public override string Value
        {
            get { return Core.QASettings.MinCardioHR.ToString(); }
            set
            {
                int hrMin;
                // A failed parse leaves the stored minimum and the display untouched. On success,
                // the notification makes bindings re-read the normalised number.
                if (int.TryParse(value, out hrMin))
                {
                    Core.QASettings.MinCardioHR = hrMin;
                    RaisePropertyChanged(() => Value);
                }
            }
        }
    }
}
