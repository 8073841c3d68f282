/*
 * Drives the app start over one SQLite file through simulated restarts and checks where it leads.
 * Each test first seeds the shared database: legal consent through a settings service, and a
 * logged-in member through LoginService. It then calls Start, which rebuilds the IoC container,
 * registers recording proxies for navigation and the view dispatcher, and runs CybeTixAppStart.
 * Start replaces both recorders every time, so the assertions after a Start see only that run's
 * calls. Dispose deletes the database files when the test ends.
 */
using System;
using System.Linq;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Modules.Login;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.Login.ViewModels.RedirectToFitnessViewModel;
using CYRINO.Health.Core.Modules.Programs;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels.Interfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using Xunit;

namespace Core.Login.Tests
{
    /// <summary>CybeTixAppStart shows the start screen, login or home, from what the database holds.</summary>
    public class AppStartTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this file is shared only by the restarts
        /// within one test.
        /// </summary>
        private readonly DbWorker _db = TestDb.Create();
        private readonly FakeLoginApi _api = new FakeLoginApi();
        /// <summary>
        /// Replaced by every Start, so each holds just the latest run's calls.
        /// </summary>
        private Recorder _navigation;
        private Recorder _dispatcher;

        public void Dispose() => TestDb.DeleteFiles();

        /// <summary>Runs the app start as Setup would after a restart, over the same database.</summary>
        private LoginService Start()
        {
            AppRes.Platform = PlatformType.Android;
            // Resetting the container drops the previous run's singletons, so each Start resolves
            // only the services registered below.
            MvxSimpleIoCContainer.Initialize();
            var loginService = new LoginService(_api, new LoginDbService(_db));
            Mvx.RegisterSingleton<ILoginService>(loginService);
            Mvx.RegisterSingleton<ILoginDataManager>(new LoginDataManager(loginService, loginService, null, new SettingsDbService(_db)));
            Mvx.RegisterSingleton(Recorder.Of<IProgramsManager>());
            Mvx.RegisterSingleton(Recorder.Of<ICommonWorkoutDataManager>());
            Mvx.RegisterSingleton(Recorder.Of<IApplicationManager>());
            // Only the Navigate overload with three type arguments, the interrupter that returns a
            // result, gets an answer: a false BooleanInterrupterResult, so the start can go on
            // past it. Every other call returns the recorder's defaults.
            var navigation = Recorder.Of<IAlbevanNavigationService>((m, a) => m.Name == "Navigate" && m.GetGenericArguments().Length == 3
                ? System.Threading.Tasks.Task.FromResult(new BooleanInterrupterResult(false)) : null);
            Mvx.RegisterSingleton(navigation);
            var dispatcher = Recorder.Of<IMvxViewDispatcher>();
            Mvx.RegisterSingleton(dispatcher);
            _navigation = Recorder.Get(navigation);
            _dispatcher = Recorder.Get(dispatcher);

            new CybeTixAppStart().Start();
            return loginService;
        }

        private void LogIn(params PackageCategory[] packages)
        {
            // Each category becomes one package on the profile the API returns, so the stored
            // member carries exactly these packages.
            _api.Packages = packages.Select(FakeLoginApi.Pack).ToList();
            // A separate LoginService writes the member into the shared database, as an earlier
            // session would, before Start reads it back.
            var loginService = new LoginService(_api, new LoginDbService(_db));
            Assert.Equal(LoginStatus.Success, loginService.LoginUserAsync("ann", "pw", default).Result.Status);
        }

        [Fact]
        public void WithoutConsentShowsStartScreenElseLogin()
        {
            Start();
            // Without consent, the start screen is shown through the dispatcher and the navigation
            // service is not used at all.
            var request = (MvxViewModelRequest)_dispatcher.Calls.Single(c => c.Method.Name == "ShowViewModel").Args[0];
            Assert.Equal("StartScreenViewModel", request.ViewModelType.Name);
            Assert.Empty(_navigation.Calls);

            // Recording consent needs only the settings service, so the other dependencies are
            // null.
            new LoginDataManager(null, null, null, new SettingsDbService(_db)).LegalConsentApproved();
            Start();
            Assert.Equal(new[] { "Navigate<LoginViewModel,Parameters>" }, _navigation.Names);
        }

        [Fact]
        public void StoredB2BMemberGoesHomeAndAccessB2BMemberIsRedirectedOnce()
        {
            new LoginDataManager(null, null, null, new SettingsDbService(_db)).LegalConsentApproved();
            LogIn(PackageCategory.B2B, PackageCategory.ClubAccess);

            Start();
            // A B2B member who also has club access sees the redirect notice with DualWrongApp and
            // then still goes home.
            Assert.Equal(new[] { "Navigate<RedirectToFitnessAppInterrupterViewModel,RedirectToFitnessViewModelParameters,BooleanInterrupterResult>", "Navigate<HomeViewModel>" }, _navigation.Names);
            Assert.Equal(MessageType.DualWrongApp, ((RedirectToFitnessViewModelParameters)_navigation.Calls[0].Args[0]).MessageType);

            // On the next start the notice is not shown again and the member is still signed in.
            var loginService = Start();
            Assert.Equal(new[] { "Navigate<HomeViewModel>" }, _navigation.Names);
            Assert.NotNull(loginService.CurrentMember);
        }

        [Theory]
        [InlineData(PackageCategory.ClubAccess)]
        [InlineData(PackageCategory.DayPass, PackageCategory.ClubNonAccess)]
        public void StoredAccessOrPackageMemberIsRedirectedAndSignedOut(params PackageCategory[] packages)
        {
            new LoginDataManager(null, null, null, new SettingsDbService(_db)).LegalConsentApproved();
            LogIn(packages);

            // Club access alone, or a day pass with non-access club, gets AccessWrongApp and is
            // signed out. CurrentMember becomes null, so the following start goes straight to
            // login.
            var loginService = Start();
            Assert.Equal(new[] { "Navigate<RedirectToFitnessAppInterrupterViewModel,RedirectToFitnessViewModelParameters,BooleanInterrupterResult>", "Navigate<LoginViewModel,Parameters>" }, _navigation.Names);
            Assert.Equal(MessageType.AccessWrongApp, ((RedirectToFitnessViewModelParameters)_navigation.Calls[0].Args[0]).MessageType);
            Assert.Null(loginService.CurrentMember);

            Start();
            Assert.Equal(new[] { "Navigate<LoginViewModel,Parameters>" }, _navigation.Names);
        }
    }
}
