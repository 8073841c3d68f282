/*
 * Builds the setting entries for the QA settings screens from a list of setting kinds.
 * GetSettingItemsList walks the requested kinds in order and asks GetSettingItem for each one. The
 * result has one entry per kind, in the same order, and a repeated kind gives a repeated entry.
 * GetSettingItem keeps no state and constructs a new object on every call, so each caller gets its
 * own instances. A kind with no case throws ArgumentException, and that aborts the whole list.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.QASettings.Enums;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using System;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.QASettings.Models.Business
{
    public class QASettingsModel
    {
        public QASettingsModel()
        {

        }

        /// <summary>
        /// An empty list gives an empty result, and a null list throws when the foreach starts. The
        /// kinds are not deduplicated or reordered, so the caller's list decides what is displayed
        /// and in what order.
        /// </summary>
        public List<BaseSettingItem> GetSettingItemsList(List<SettingsTypes> types)
        {
            List<BaseSettingItem> items = new List<BaseSettingItem>();

            foreach (var type in types)
            {
                items.Add(GetSettingItem(type));
            }
            return items;
        }

        /// <summary>
        /// Maps one kind to a new item. Kinds that share a screen still each get their own fresh
        /// object here.
        /// </summary>
        private BaseSettingItem GetSettingItem(SettingsTypes type)
        {
            switch (type)
            {
                case SettingsTypes.VisitorPasses:
                    return new SettingVisitorPassesItem();

                case SettingsTypes.Locations:
                    return new SettingLocationsItem();

                case SettingsTypes.LTBucksCount:
                    return new SettingLtBucksCountItem();

                case SettingsTypes.Messages:
                    return new SettingMessagesItem();

                case SettingsTypes.SSOIDTime:
                    return new SettingSsoidTimeItem();

                case SettingsTypes.Services:
                    return new SettingServicesItem();

                case SettingsTypes.InvalidCredentials:
                    return new SettingInvalidCredentialsItem();

                case SettingsTypes.InActiveMember:
                    return new SettingInActiveMemberItem();

                case SettingsTypes.FrequencyMembeshipUpdates:
                    return new SettingUpdateMembershipItem();

                case SettingsTypes.FrequencyMessageUpdate:
                    return new SettingUpdateMessagesItem();

                case SettingsTypes.Coaching:
                    return new SettingCoachingItem();

                case SettingsTypes.MockSerivicesStatus:
                    return new SettingsServicesResponseItem();

                case SettingsTypes.HasHealthAssessment:
                    return new SettingHasHealthAssessment();

                case SettingsTypes.Chart:
                    return new SettingsChartItem();

                case SettingsTypes.UserGoals:
                    return new SettingsGoalsItem();

                case SettingsTypes.ProgramSynchronizer:
                    return new SettingsProgramSynchronizerItem();

                case SettingsTypes.QaLogs:
                    return new SettingQaLogs();

                case SettingsTypes.WorkoutsInfo:
                    return new SettingsWorkoutsInfoItem();

                case SettingsTypes.RatingRequestTime:
                    return new SettingsRatingRequestTimeItem();

                case SettingsTypes.UrlValidator:
                    return new UrlValidatorItem();

                case SettingsTypes.CardioHR:
                    return new SettingCardioItem();

                case SettingsTypes.Analytics:
                    return new AnalyticsMessageItem();

                case SettingsTypes.TouchID:
                    return new SettingTouchIDItem();

                case SettingsTypes.AndroidRequestRating:
                    return new SettingAndroidRequestRatingItem();

                // Any SettingsTypes value without a case ends here, so adding a kind to a caller's
                // list also needs a case above.
                default:
                    throw new ArgumentException("Not implemented SettingType");
            }

        }

    }
}
