/*
 * QA switch that mirrors its state into QASettings.IsMockRatingRequestOn and raises change
 * notification through SetProperty; its starting value is read from that flag in the constructor.
 */
namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    using QASettings = CYRINO.Health.Core.QASettings;

    public class SettingsRatingRequestTimeItem : BaseItems.BaseSwitchSettingItem
    {
        bool _value;

        public SettingsRatingRequestTimeItem()
        {
            this.Name = "Rating Request time = 5 min";
            this.Value = QASettings.IsMockRatingRequestOn;
        }

        public override bool Value
        {
            get => _value;
            set
            {
                if (value)
                {
                    // Only switching on writes this shared constant, replacing the interval with a
                    // fixed tiny value.
                    Constants.MonthsBetweenRequest = 0.000114155;
                }

                QASettings.IsMockRatingRequestOn = value;
                SetProperty(ref _value, value);
            }
        }
    }
}
