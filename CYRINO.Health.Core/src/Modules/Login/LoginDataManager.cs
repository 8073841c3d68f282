/*
 * Handles logging out and the stored legal-consent flag. It uses injected login, update and
 * settings services, plus services resolved from the MvvmCross container at call time. Logging out
 * clears the member, notifies the update service, cancels any running workout, runs the logout
 * service, and then navigates to the login screen. The consent methods write and read one boolean
 * entry in the settings database.
 */
using System;
using MvvmCross.Platform;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Entity.DB;
using CYRINO.Health.Core.Modules.Login.ViewModels;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;

namespace CYRINO.Health.Core.Modules.Login
{
    public class LoginDataManager : ILoginDataManager
    {
        private readonly ILoginService _loginService;
        private readonly IMembershipService _membershipService;
        private readonly IUpdateService _updateService;
        private readonly ISettingsDbService _settingsDbService;

        public LoginDataManager(ILoginService loginService,
                                IMembershipService membershipService,
                                IUpdateService updateService,
                                ISettingsDbService settingsDbService)
        {
            _loginService = loginService;
            _membershipService = membershipService;
            _updateService = updateService;
            _settingsDbService = settingsDbService;
        }

        /// <summary>
        /// The optional arguments go unchanged into the login screen parameters. By default the
        /// screen gets PasswordChanged false and an empty user name.
        /// </summary>
        public void LogOut(bool passwordChanged = false, string username = "")
        {
            _loginService.DiscardMember();

            _updateService.OnLogout();

            // These services are resolved from the container on each call instead of being
            // injected, so they must be registered by the time LogOut runs.
            Mvx.Resolve<IWorkoutStartedService>().CancelCurrentWorkout();
            Mvx.Resolve<ILogoutService>().LogOut();
            // Navigation comes last, after each preceding logout call has returned.
            Mvx.Resolve<IAlbevanNavigationService>()
               .Navigate<LoginViewModel, LoginViewModel.Parameters>(
                    new LoginViewModel.Parameters(){PasswordChanged = passwordChanged, UserName = username});
        }

        [Obsolete]
        public void LegalConsentApproved()
        {
            // Stores true under the LegalConsentApproved key, replacing any earlier entry with
            // that key.
            var setting = new DBSetting(DBSetting.Setting.LegalConsentApproved, true);
            _settingsDbService.SaveOrUpdateSetting(setting);
        }

        [Obsolete]
        public bool IsLegalConsentApproved()
        {
            // The lookup key is the enum member's name as a string, and false is passed to
            // GetBoolean as its default value.
            var isAppproved = _settingsDbService.GetSetting(DBSetting.Setting.LegalConsentApproved.ToString())
                                                .GetBoolean(false);

            return isAppproved;
        }
    }
}
