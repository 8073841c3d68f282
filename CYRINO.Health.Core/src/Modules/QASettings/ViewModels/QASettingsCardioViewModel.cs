/*
 * Lists the cardio-related QA setting items, building them directly rather than through
 * QASettingsModel's kind mapping. The list is rebuilt on every ScreenAppearing call.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.QASettings.Enums;
using CYRINO.Health.Core.Modules.QASettings.Models.Business;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.ViewModels;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.QASettings.ViewModels
{
    public class QASettingsCardioViewModel : AlbevanViewModel
    {
        private List<BaseSettingItem> _settingsItems;

        private readonly QASettingsModel _qaSettingsModel;

        public QASettingsCardioViewModel()
        {
            DisplayTitle = "QA Settings Cardio";
            _qaSettingsModel = new QASettingsModel();
            _settingsItems = new List<BaseSettingItem>();
        }

        /// <summary>
        /// Each appearance creates new item instances. Assigning SettingsItems raises a change, so
        /// the view rebinds to them.
        /// </summary>
        public override void ScreenAppearing()
        {
            base.ScreenAppearing();
            InitData();
        }

        public List<BaseSettingItem> SettingsItems
        {
            get => _settingsItems;
            set => SetProperty(ref _settingsItems, value);
        }
      
        /// <summary>
        /// The order of this initializer is the order in which the items are shown.
        /// </summary>
        private void InitData()
        {
            SettingsItems = new List<BaseSettingItem>
            {                
                new SettingCardioHRItem(),
                new SettingCardioHRMinItem(),
                new SettingCardioHRMaxItem(),
                new SettingCardioDurationItem(),
                new SettingCardioDurationValueItem(),
                new SettingCardioProfileItem()
            };
        }
    }
}
