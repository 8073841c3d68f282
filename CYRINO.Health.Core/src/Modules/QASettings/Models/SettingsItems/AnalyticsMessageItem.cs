/*
 * Provides a QA button that, when pressed, deliberately throws an exception whose message carries
 * the current member's first and last name and membership ID.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.Services;
using CYRINO.Health.Core.Services.Membership;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class AnalyticsMessageItem : BaseButtonSettingItem
    {
        public AnalyticsMessageItem()
        {
            ButtonText = "Send Analytic Crash Report";
        }
        public override ICommand ClickCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    var membershipService = Mvx.Resolve<IMembershipService>();
                    // The message reads CurrentMember three times. If CurrentMember is null, the
                    // first read throws a NullReferenceException before this explicit throw, and
                    // that exception has no custom message.
                    throw new NullReferenceException($"[Health App. Analytic TEST] User: {membershipService.CurrentMember.MemberFirstName} {membershipService.CurrentMember.MemberLastName} MembershipId: {membershipService.CurrentMember.MembershipId}");
                });
            }
        }
    }
}
