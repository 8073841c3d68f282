/*
 * Lets QA override whether the fetched member profile is active: after the real request, a set QA
 * value replaces IsActiveMember with its negation, and a null value keeps the server's answer.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Login.Services;

namespace CYRINO.Health.Core.Modules.QASettings.Services
{
    public class LoginApiServiceMock : LoginApiService
    {
        public LoginApiServiceMock(IWebWorker webWorker)
            : base(webWorker)
        {
        }

        public override async Task<ResponseWrapper<Member>> GetMemberProfile(
            string ssoid,
            string profileToken,
            CancellationToken token)
        {
            var result = await base.GetMemberProfile(ssoid, profileToken, token);

            if (CYRINO.Health.Core.QASettings.IsMockInActiveMemberSet != null)
            {
                // E.g. IsMockInActiveMemberSet = true makes IsActiveMember false.
                result.Result.MemberDetails.IsActiveMember = !CYRINO.Health.Core.QASettings.IsMockInActiveMemberSet.Value;
            }

            return result;
        }
    }
}
