/*
 * Checks the QA switches that override normal behaviour. The mock login service takes member flags
 * and an authorization status from static settings, and the mock web worker replaces the
 * subscription header under the mock configuration. The mock coaching scheduler answers without
 * sending a request. Those settings and the app configuration are static, so Dispose puts them
 * back after every test.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Coach.Services;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Modules.QASettings.Services;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Interfaces;
using MvvmCross.Platform;
using Xunit;
using QA = CYRINO.Health.Core.QASettings;

namespace Core.Modules.Tests
{
    public class QaSwitchTests : IDisposable
    {
        readonly FakeServer _server = new FakeServer();
        /// <summary>
        /// Saved at construction so Dispose can restore the configuration a test changes.
        /// </summary>
        readonly Configurations _configuration = AppSettings.AppConfiguration;

        public QaSwitchTests()
        {
            // Login answers with status 0 and party id 7, which reads as success until a QA
            // override is set.
            _server.Routes["POST auth/login"] = _ => "{\"status\": 0, \"ssoid\": \"sso-7\", \"partyid\": 7}";
            _server.Routes["GET coach/coaching/CompletedCoachingConsultation"] = _ => "false";
            _server.Routes["GET any"] = _ => "{}";
            // Registered in Mvx so a worker built without a server, such as WebWorkerMock, still
            // sends its requests to this fake server.
            Mvx.RegisterSingleton<IHttpClientProvider>(_server);
        }

        public void Dispose()
        {
            QA.IsMockInActiveMemberSet = null;
            QA.IsMockHasNotHealthAssessmentSet = null;
            QA.MockAuthStatus = null;
            QA.IsMockCoachingOn = false;
            AppSettings.AppConfiguration = _configuration;
        }

        [Fact]
        public async Task LoginMock_OverridesStoredMemberAndSignInStatus()
        {
            var db = new LoginDbService(new MemoryDbWorker());
            // The stored member is active and has an assessment, so any false value later comes
            // from the overrides.
            db.SaveFullMember(new DBMember { PartyId = 7, IsActive = true, HasHealthAssessment = true, DbLocalState = new DBMemberLocalState { PartyId = 7 } });
            var login = new LoginServiceMockHealth(new LoginApiServiceMock(new WebWorker(_server)), db);

            Assert.Equal((true, true), (login.CurrentMember.IsActive, login.CurrentMember.HealthAssessmentCompleted));
            Assert.Equal(AuthorizationStatus.Success, (await login.AuthorizeAsync("alex", "pw")).AuthStatus);

            QA.IsMockInActiveMemberSet = true;
            QA.IsMockHasNotHealthAssessmentSet = true;
            QA.MockAuthStatus = AuthorizationStatus.InvalidCredentials;
            // Neither the stored member nor the server's answer changed; only the static overrides
            // flipped these results.
            Assert.Equal((false, false), (login.CurrentMember.IsActive, login.CurrentMember.HealthAssessmentCompleted));
            Assert.Equal(AuthorizationStatus.InvalidCredentials, (await login.AuthorizeAsync("alex", "pw")).AuthStatus);
        }

        [Fact]
        public async Task WebWorkerMock_SwapsPlaceholderKeyOnlyOnMockServices()
        {
            var worker = new WebWorkerMock();
            // This header value must pass through unchanged while the configuration is Prod.
            worker.Headers[BaseApiService.DefaultApiSubscriptionHeader] = "<PROGRAM_API_KEY>";
            AppSettings.AppConfiguration = Configurations.Prod;
            await worker.GetStringAsync(AppSettings.BaseAddress + "/any");
            AppSettings.AppConfiguration = QA.ServicesType.Mock;
            // Under the mock configuration, the same header is sent with AppSettings.ProgramApiKey
            // instead.
            await worker.GetStringAsync(AppSettings.BaseAddress + "/any");

            // There are two requests in order: the first kept the header as set, and the second
            // carries the program API key.
            Assert.Equal(new[] { "<PROGRAM_API_KEY>", AppSettings.ProgramApiKey },
                _server.Requests.Select(r => r.Request.Headers.GetValues(BaseApiService.DefaultApiSubscriptionHeader).Single()));
        }

        [Fact]
        public async Task CoachingMock_ReportsCompletedConsultationWithoutAsking()
        {
            var scheduler = new CoachSchedulerDataManagerMock(new CoachSchedulerApiService(new WebWorker(_server)), new FakeMembership());

            // Without the switch, the answer comes from the route, which returns false.
            Assert.False((await scheduler.HasCompletedCoachingConsultationAsync()).Result);
            QA.IsMockCoachingOn = true;
            Assert.True((await scheduler.HasCompletedCoachingConsultationAsync()).Result);
            // Only the first call reached the server; with the switch on, the scheduler answered
            // true on its own.
            Assert.Single(_server.Requests);
        }
    }
}
