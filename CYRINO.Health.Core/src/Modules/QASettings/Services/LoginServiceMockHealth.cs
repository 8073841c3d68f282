/*
 * Wraps the login service so QA settings can override member and authorization data after the real
 * service has produced it. Each override runs after the base call and changes only the fields a
 * setting asks for: the balance and guest visits (through this class's own counters), the activity
 * and health-assessment flags, the authorization status, and coaching data. The coaching data is
 * also saved back through DbService. When a setting is unset or a counter is zero, the base
 * results are left as they were.
 */
using System;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Login.Models;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Mobile.Logging;

namespace CYRINO.Health.Core.Modules.QASettings.Services
{
    using QASettings = CYRINO.Health.Core.QASettings;

    public class LoginServiceMockHealth : LoginService
    {
        /// <summary>
        /// Zero means no override; any other value replaces the member's balance on every read of
        /// CurrentMember, and NumberOfVisitorPasses works the same way for guest visits.
        /// </summary>
        public int NumberOfLTBuks { get; set; }
        public int NumberOfVisitorPasses { get; set; }

        public LoginServiceMockHealth(ILoginApiService loginApiService, ILoginDbService loginDbService) : base(loginApiService, loginDbService)
        {            
        }

        public override IMember CurrentMember
        {
            get
            {
                // Runs on every read and writes the overrides onto the object the base returns; a
                // member that is not a DBMember yields null.
                var member = base.CurrentMember as DBMember;

                if (member == null)
                {
                    return null;
                }

                if (NumberOfLTBuks != 0)
                    member.MyLTBucksBalance = NumberOfLTBuks;

                if (NumberOfVisitorPasses != 0)
                    member.GuestVisitsInPeriod = NumberOfVisitorPasses;

                if (QASettings.IsMockInActiveMemberSet.HasValue)
                {
                    // The setting is phrased as "inactive", so it is inverted: true makes IsActive
                    // false.
                    member.IsActive = !QASettings.IsMockInActiveMemberSet.Value;
                }

                if (QASettings.IsMockHasNotHealthAssessmentSet.HasValue)
                {
                    member.HasHealthAssessment = !QASettings.IsMockHasNotHealthAssessmentSet.Value;
                }

                return member;
            }
        }

        public async override Task<AuthorizationResult> AuthorizeAsync(string username, string password)
        {
            AuthorizationResult result = await base.AuthorizeAsync(username,password);

            if (QASettings.MockAuthStatus != null)
            {
                // Only the status is replaced; the rest of the base result is returned as
                // produced.
                result.AuthStatus = QASettings.MockAuthStatus.Value;
            }

            return result;
        }

        protected override DBMember MapFromNetModel(Entity.Net.Member member)
        {
            DBMember dbMember = base.MapFromNetModel(member);

            // Applies the same inverted inactive override when a member is mapped from network
            // data, as CurrentMember does.
            if (QASettings.IsMockInActiveMemberSet.HasValue)
            {
                dbMember.IsActive = !QASettings.IsMockInActiveMemberSet.Value;
            }

            return dbMember;
        }

        protected override async Task<Entity.Net.ResponseWrapper<Login.Services.Entities.Db.DBCoachingStatus>> UpdateCoachingInformationAsync(DBMember member)
        {
            Entity.Net.ResponseWrapper<Login.Services.Entities.Db.DBCoachingStatus> response = await base.UpdateCoachingInformationAsync(member);

            // Only a successful base response is replaced. The member gets coaching enabled with 3
            // sessions purchased and 2 available and is saved, and the new response keeps the
            // original status but carries the updated coaching status.
            if (QASettings.IsMockCoachingOn && response.Success)
            {
                member.DbCoachingStatus.CoachingEnabled = true;
                member.DbCoachingStatus.SessionsPurchased = 3;
                member.DbCoachingStatus.SessionsAvailable = 2;
                DbService.SaveFullMember(member);

                response = new ResponseWrapper<Login.Services.Entities.Db.DBCoachingStatus>(response.Status, member.DbCoachingStatus);
            }

            return response;
        }
    }
}
