/*
 * Decides the first screen on app launch. Start resolves the login, program, workout, application
 * and navigation services from the Mvx container into fields. StartAutoLoginAsync then goes to the
 * start screen when legal consent is missing, to login when no member is stored, or to
 * AutoLoginCompleted for a stored member. AutoLoginCompleted lets only B2B members continue to
 * home, sometimes after a one-time redirect dialog, and discards every other member before sending
 * them to login. Background cache and date updates are started without awaiting, so navigation
 * does not wait for them.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.Login.ViewModels;
using CYRINO.Health.Core.Modules.Login.ViewModels.RedirectToFitnessViewModel;
using CYRINO.Health.Core.Modules.Main.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Main.ViewModels.StartScreen;
using CYRINO.Health.Core.Modules.Programs;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels.Interfaces;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using System;
using System.Threading.Tasks;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core
{
    public class CybeTixAppStart : MvxNavigatingObject, IMvxAppStart
    {
        /// <summary>
        /// Milliseconds waited, on iOS only, before the start or login screen is shown.
        /// </summary>
        private const int ArtificialDelay = 1000;
        private ILoginDataManager _dataManager;
        private ILoginService _loginService;
        private IProgramsManager _programsManager;
        private ICommonWorkoutDataManager _commonWorkoutDataManager;
        private IApplicationManager _applicationManager;
        private IAlbevanNavigationService _navigationService;

        /// <summary>
        /// Fills every service field before StartAutoLoginAsync, which reads them without null
        /// checks. Because this method is async void, exceptions after the await are not returned
        /// to the caller.
        /// </summary>
        public async void Start(object hint = null)
        {
            _dataManager = Mvx.Resolve<ILoginDataManager>();
            _loginService = Mvx.Resolve<ILoginService>();
            _programsManager = Mvx.Resolve<IProgramsManager>();
            _commonWorkoutDataManager = Mvx.Resolve<ICommonWorkoutDataManager>();
            _applicationManager = Mvx.Resolve<IApplicationManager>();
            _navigationService = Mvx.Resolve<IAlbevanNavigationService>();

            await StartAutoLoginAsync();

        }

        public async Task StartAutoLoginAsync()
        {
            // Consent is checked before any member data is read, so a stored member still sees the
            // start screen until consent is approved.
            if (!_dataManager.IsLegalConsentApproved())
            {
                if (AppRes.Platform == PlatformType.iOS)
                {
                    await Task.Delay(ArtificialDelay);
                }

                ShowViewModel<StartScreenViewModel>();
                return;
            }

            // Loads the stored member into CurrentMember; null there means no one is signed in.
            _loginService.UpdateUserFromDatabase();

            if (_loginService.CurrentMember != null)
            {
                // update time before internet status
                TaskHelper.RunNotAwaited(Task.Run(_commonWorkoutDataManager.UpdateDbDateOnline));

                // Neither background task is awaited, so AutoLoginCompleted can navigate while the
                // programs cache is still being prepared.
                TaskHelper.RunNotAwaited(Task.Run(
                    async () =>
                    {
                        return await _programsManager.PrepareProgramsCacheAsync();
                    }));

                await AutoLoginCompleted();
            }
            else
            {
                if (AppRes.Platform == PlatformType.iOS)
                {
                    await Task.Delay(ArtificialDelay);
                }

                NeedToLogin();
            }
        }

        private async Task AutoLoginCompleted()
        {
            var member = _loginService.CurrentMember;

            if (member.IsB2BMember)
            {
                // Because IsB2BMember is true here, this reduces to: the member is an access or
                // package member and the SupportNonBtbUsersStoppedDialogShown flag is not yet set.
                if (!(!(member.IsAccessMember || member.IsPackageMember) || (member.IsB2BMember && member.LocalState.ActivityStates
                        .HasFlag(MemberActivityState.SupportNonBtbUsersStoppedDialogShown))))
                {
                    // IsB2BMember is true in this branch, so messageType is DualWrongApp.
                    Modules.Login.ViewModels.RedirectToFitnessViewModel.MessageType messageType = member.IsB2BMember
                ? Modules.Login.ViewModels.RedirectToFitnessViewModel.MessageType.DualWrongApp
                : Modules.Login.ViewModels.RedirectToFitnessViewModel.MessageType.AccessWrongApp;
                    BooleanInterrupterResult description = await _navigationService.Navigate<RedirectToFitnessAppInterrupterViewModel, RedirectToFitnessViewModelParameters, BooleanInterrupterResult>(new RedirectToFitnessViewModelParameters(messageType));
                    // The flag is saved whatever the dialog result, so on later launches the
                    // condition above is false and the dialog is skipped.
                    _loginService.SaveMemberActivityState(MemberActivityState.SupportNonBtbUsersStoppedDialogShown, member.PartyId);
                    _loginService.SaveAppAwayLastShown(DateTime.UtcNow, member.PartyId);
                    if (description.Success)
                        OpenFintessAppOnStore();
                }
                if (member.IsB2BMember)
                    ContinueToHomeScreen();
                else
                {
                    _loginService.DiscardMember();
                    NeedToLogin();
                }
            }
            else
            {
                // Non-B2B access or package members are offered the store redirect, but every
                // non-B2B member is then discarded and sent to login, so none reaches home.
                if (member.IsAccessMember || member.IsPackageMember)
                {
                    BooleanInterrupterResult description = await _navigationService.Navigate<RedirectToFitnessAppInterrupterViewModel, RedirectToFitnessViewModelParameters, BooleanInterrupterResult>(new RedirectToFitnessViewModelParameters(Modules.Login.ViewModels.RedirectToFitnessViewModel.MessageType.AccessWrongApp));
                    if (description.Success)
                        OpenFintessAppOnStore();
                }
                _loginService.DiscardMember();
                NeedToLogin();
            }
        }

        /// <summary>
        /// The catch logs failures from the delay or dispatch instead of letting them escape this
        /// async void method; the store is opened on the main thread.
        /// </summary>
        private async void OpenFintessAppOnStore()
        {
            try
            {
                if (AppRes.Platform == PlatformType.Android)
                    await Task.Delay(250);
                InvokeOnMainThread(_applicationManager.OpenFitnessAppOnStore);
            }
            catch
            {
                Logger.Error("Failed to open AppStore;");
            }
        }
        private void ContinueToHomeScreen()
        {
            // Android goes to HomeViewModel, every other platform to TabBarViewModel.
            if (AppRes.Platform == PlatformType.Android)
                _navigationService.Navigate<HomeViewModel>();
            else
                _navigationService.Navigate<TabBarViewModel>();
            // Once per app launch that reaches home: the rating service counts the launch and may show its request.
            if (Mvx.TryResolve(out IRequestRatingService requestRatingService))
                requestRatingService.TryShowRequestReview();
        }

        /// <summary>
        /// Opens login with default parameters; used both when no member is stored and after a
        /// member is discarded.
        /// </summary>
        public void NeedToLogin()
        {
            _navigationService.Navigate<LoginViewModel, LoginViewModel.Parameters>(new LoginViewModel.Parameters());
        }
    }
}
