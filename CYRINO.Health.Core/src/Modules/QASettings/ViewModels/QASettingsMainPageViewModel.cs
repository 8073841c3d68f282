/*
 * Builds the main QA settings list from a fixed set of kinds through QASettingsModel and offers a
 * text filter over it. InitData runs on every ScreenAppearing and resets SearchItems to the full
 * list. Search replaces SearchItems with the matching subset, while SettingsItems stays unfiltered
 * as the source for later searches.
 */
using CYRINO.Health.Core.Modules.QASettings.Enums;
using CYRINO.Health.Core.Modules.QASettings.Models.Business;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Health.Core.Modules.QASettings.ViewModels
{
    public class QASettingsMainPageViewModel : AlbevanViewModel
    {
        private List<BaseSettingItem> _settingsItems;
        private List<BaseSettingItem> _searchItems;

        private readonly QASettingsModel _qaSettingsModel;

        public QASettingsMainPageViewModel()
        {
            DisplayTitle = "QA Settings";
            _qaSettingsModel = new QASettingsModel();
            _settingsItems = new List<BaseSettingItem>();
        }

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
        public List<BaseSettingItem> SearchItems
        {
            get => _searchItems;
            set => SetProperty(ref _searchItems, value);
        }

        private void InitData()
        {
            // Each kind here needs a case in GetSettingItem; a missing one throws
            // ArgumentException during ScreenAppearing.
            SettingsItems = _qaSettingsModel.GetSettingItemsList(new List<SettingsTypes>()
            {
                SettingsTypes.VisitorPasses,
                SettingsTypes.LTBucksCount,
                SettingsTypes.FrequencyMembeshipUpdates,
                SettingsTypes.FrequencyMessageUpdate,
                SettingsTypes.SSOIDTime,
                SettingsTypes.RatingRequestTime,
                SettingsTypes.Locations,
                SettingsTypes.Messages,
                SettingsTypes.Services,
                SettingsTypes.InvalidCredentials,
                SettingsTypes.InActiveMember,
                SettingsTypes.Coaching,
                SettingsTypes.MockSerivicesStatus,
                SettingsTypes.HasHealthAssessment,
                SettingsTypes.QaLogs,
                SettingsTypes.Chart,
                SettingsTypes.UserGoals,
                SettingsTypes.ProgramSynchronizer,
                SettingsTypes.WorkoutsInfo,
                SettingsTypes.UrlValidator,
                SettingsTypes.CardioHR,
                SettingsTypes.TouchID,
                SettingsTypes.Analytics,
                SettingsTypes.AndroidRequestRating

            });
            // Same list instance, not a copy, so the unfiltered list is shown until Search runs.
            SearchItems = SettingsItems;
        }

        /// <summary>
        /// Case-insensitive substring match on Name: a Name of "ABC" matches "b". Empty text
        /// matches every item with a Name, and items with a null Name never match. Null text throws
        /// at text.ToLower().
        /// </summary>
        public void Search(string text)
        {
            SearchItems = SettingsItems.Where(x => x != null && x.Name != null && (x.Name.ToLower().Contains(text.ToLower()))).ToList();
        }
    }
}
