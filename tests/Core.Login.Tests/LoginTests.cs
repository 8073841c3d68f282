/*
 * Runs the login view model's command against FakeLoginApi and checks three outcomes: the error
 * text for each refusal, the reset-password page for an expired password, and the member written
 * to SQLite. The Login helper resets the container, prepares a new view model with default
 * parameters, sets the credentials and awaits the command, so each test sees one complete attempt.
 * The test that sets the static QASettings.MockAuthStatus puts it back in finally, so later tests
 * do not see it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Login.ViewModels;
using CYRINO.Health.Core.Modules.QASettings.Services;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels.Interfaces;
using MvvmCross.Platform.IoC;
using Xunit;

namespace Core.Login.Tests
{
    /// <summary>The login screen's refusals and messages, and the member it stores.</summary>
    public class LoginTests : IDisposable
    {
        private readonly FakeLoginApi _api = new FakeLoginApi();
        /// <summary>
        /// Recorded so a test can check which web page the view model asked to open.
        /// </summary>
        private readonly IWebOpener _webOpener = Recorder.Of<IWebOpener>();

        private async Task<LoginViewModel> Login(LoginService loginService, string userName, string password)
        {
            MvxSimpleIoCContainer.Initialize();
            var viewModel = new LoginViewModel(loginService, null, Recorder.Of<IApplicationManager>(), _webOpener);
            viewModel.Prepare(new LoginViewModel.Parameters());
            viewModel.UserName = userName;
            viewModel.Password = password;
            await ((AlbevanAsyncCommand)viewModel.LoginCommand).ExecuteAsync();
            return viewModel;
        }

        public void Dispose() => TestDb.DeleteFiles();

        [Fact]
        public async Task EmptyUserNameOrPasswordIsRefusedWithoutCallingTheServer()
        {
            var viewModel = await Login(new LoginService(_api, new LoginDbService(TestDb.Create())), "", "pw");

            Assert.True(viewModel.IsError);
            Assert.Equal("Please enter correct username & password.", viewModel.ErrorMessage);
            // Validation stops the attempt before the server; LoginCalls stays 0.
            Assert.Equal(0, _api.LoginCalls);
        }

        /// <summary>
        /// A successful network call with login status 401 gives the credentials message. The other
        /// network statuses each map to their own text, and Unauthorized falls to the unknown
        /// error.
        /// </summary>
        [Theory]
        [InlineData(NetworkStatus.Success, 401, "Unable to login with Username or Password. Please try again.")]
        [InlineData(NetworkStatus.ServiceUnavailable, 0, "Services are not available. Please try to login later.")]
        [InlineData(NetworkStatus.NotReachable, 0, "Network is not available.")]
        [InlineData(NetworkStatus.Unauthorized, 0, "Unknown error")]
        public async Task EachFailedAuthorizationShowsItsMessage(NetworkStatus netStatus, int loginStatus, string message)
        {
            _api.NetStatus = netStatus;
            _api.LoginStatus = loginStatus;

            var viewModel = await Login(new LoginService(_api, new LoginDbService(TestDb.Create())), "ann", "pw");

            Assert.True(viewModel.IsError);
            Assert.Equal(message, viewModel.ErrorMessage);
        }

        [Fact]
        public async Task ChangePasswordShowsTheServerMessageAndOpensTheResetPage()
        {
            _api.Message = "Your password has expired.";
            // The mock login service below runs while this static setting is set. Clearing it in
            // finally keeps it from leaking into later tests, even when an assertion fails.
            QASettings.MockAuthStatus = AuthorizationStatus.ChangePassword;
            try
            {
                var viewModel = await Login(new LoginServiceMockHealth(_api, new LoginDbService(TestDb.Create())), "ann", "pw");

                Assert.Equal("Your password has expired.", viewModel.ErrorMessage);
                // The only web page opened is the reset-password page.
                Assert.Equal(WebAppResolverType.ResetPassword, Recorder.Get(_webOpener).Calls.Single().Args[0]);
            }
            finally
            {
                QASettings.MockAuthStatus = null;
            }
        }

        [Fact]
        public async Task LoggedInMemberIsStoredAndReadBackFromTheDatabaseFile()
        {
            var db = TestDb.Create();
            _api.Packages.Add(FakeLoginApi.Pack(PackageCategory.B2B));
            var result = await new LoginService(_api, new LoginDbService(db)).LoginUserAsync("ann", "secret", default);
            Assert.Equal(LoginStatus.Success, result.Status);

            // A new DbWorker on the same file path reads back what was written, so the member must
            // have reached the file.
            var dbService = new LoginDbService(new CYRINO.Health.Core.Services.DbWorker(db.Connection.DatabasePath));
            // 42 is the partyid that FakeLoginApi returns.
            DBMember member = dbService.GetMember(42);
            // Picks the member state that is still marked as logged in.
            DBMemberLocalState state = dbService.GetMemberState(s => !s.IsLoggedOut);

            Assert.Equal("Ann", member.MemberFirstName);
            Assert.Equal(PackageCategory.B2B, member.Packages.Single().Category);
            Assert.True(member.IsB2BMember);
            Assert.Equal(42, state.PartyId);
            Assert.Equal("ann", member.DbLocalState.UserName);
            // The user name and password are stored as typed.
            Assert.Equal("secret", member.DbLocalState.Password);
        }
    }
}
