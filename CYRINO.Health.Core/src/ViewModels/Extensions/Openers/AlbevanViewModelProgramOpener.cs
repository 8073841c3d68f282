/*
 * Extension methods on IBaseViewModel that decide which program screen to show and navigate to it.
 * The id-based OpenProgram looks up a status info model in the current user programs manager's
 * cache. It reloads the user's program data when the model is missing or behind the expected
 * state, then hands off to the model-based overload. That overload first checks whether the app is
 * too old for the program, sends startable programs to the details screen, and otherwise prepares
 * program content if needed. It then routes to details, overview or recap by status, and every
 * navigation builds its arguments through GetParameters.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Programs;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Models.NavigationModels;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramsList;
using CYRINO.Health.Core.Services.Interfaces;
using Util = CYRINO.Mobile.Util;
using CYRINO.ProgramService.Dto;
using static CYRINO.ProgramService.Dto.UserProgramStatus;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.ViewModels.Extensions.Openers {
    public static class AlbevanViewModelProgramOpener {
        /// <summary>
        /// Expression-bodied, so the container is queried on every read and nothing is cached in
        /// this static class.
        /// </summary>
        static IProgramsManager Manager => Mvx.Resolve<IProgramsManager>();

        static IApplicationManager ApplicationManager => Mvx.Resolve<IApplicationManager>();

        /// <summary>
        /// Open Program with AlbevanViewModel.
        /// Program loading on demand.
        /// </summary>
        /// <param name="token">Used for stop preparing(loading data) during continue background operation.</param>
        public static async Task OpenProgram(
            this IBaseViewModel viewModel,
            Guid programId,
            Guid? userProgramStatusId,
            UserProgramStates? expectedStatus,
            CancellationToken token,
            bool animated = true) {
            // Captured once so the lookup, the reload and the second lookup all use the same user
            // programs manager.
            var manager = Manager.CurrentUserProgramsManager;
            // The reload below runs when nothing is found, or when the expected state, mapped to
            // ProgramStatus, has a greater enum value than the cached CurrentStatus.
            var userProgramsStatusInfo = FindAppropriateStatusInfoModel(manager, programId, userProgramStatusId);

            //If program or UserProgramsStatus haven't been found, or we expect data with another state than in cache => reload user's programs data.
            if (userProgramsStatusInfo == null ||
                (expectedStatus.HasValue && expectedStatus.Value.ToProgramStatus() > userProgramsStatusInfo.CurrentStatus)) {
                //Reload UserProgramStatus data.
                viewModel.ShowBlockingLoaderWithMessage(true, "We think you're really going to like this one. Hold on while it loads!");
                // The loader is hidden right after the reload and before the cancellation check,
                // so a cancelled call still dismisses it.
                ResponseWrapper<System.Collections.Generic.List<IUserProgramStatusInfoModel>> dataResponse = await manager.ReloadProgramsInfoAsync();
                viewModel.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
                // Cancellation returns with no navigation at all, not even the fallback to the
                // program list.
                if (token.IsCancellationRequested) {
                    return;
                }
                // Only a successful reload repeats the lookup. On failure the variable keeps
                // whatever the first lookup gave, so a stale cached model is still opened after
                // the default failure handling, and a null one falls through to the list.
                switch (dataResponse.Status) {
                    case NetworkStatus.Success:
                        //Try to found UserProgramStatus in reloaded data.
                        userProgramsStatusInfo = FindAppropriateStatusInfoModel(manager, programId, userProgramStatusId);
                        break;
                    default:
                        //Handle fail case.
                        await viewModel.DefaultHandlingOnFailedResponse(dataResponse.Status);
                        break;
                }
            }

            // A null here means the program could not be resolved, even after any reload.
            if (userProgramsStatusInfo != null) {
                await viewModel.OpenProgram(userProgramsStatusInfo, token, animated);
            } else {
                // The logged id follows the same choice as the lookup: the status id when one was
                // given, otherwise the program id.
                if (userProgramStatusId.HasValue) {
                    Util.Logger.Error($"User program status was not found. UserProgramStatusId: {userProgramStatusId.Value}");
                } else {
                    Util.Logger.Error($"Program was not found. ProgramId: {programId}");
                }
                //If program was not found => push to Program list screen.
                await viewModel.OpenProgramList(false);
            }
        }

        /// <summary>
        /// Open ProgramList.
        /// </summary>
        public static async Task OpenProgramList(this IBaseViewModel viewModel, bool animated = true) {
            (ProgramsNavigationParameter parameter, MvvmCross.Core.ViewModels.MvxBundle parameters) = GetParameters(Guid.Empty, Guid.Empty, animated);
            // GetParameters is called with empty ids only to build the bundle of animation and tab
            // bar flags. The navigation parameter object is not passed to the list screen.
            await viewModel.NavigationService.Navigate<ProgramsListViewModel>(parameters);
        }

        /// <summary>
        /// Resolves a status info model for a program. When a status id is given, it is looked up
        /// directly, programId is ignored, and IsPrepared is not checked. Without one, the cached
        /// list is searched only when the manager is prepared, otherwise null is returned and the
        /// caller reloads. Among the entries for programId, a Started entry wins, then one that
        /// CanBeStarted, then the first one. For example, entries [Completed, CanBeStarted] give
        /// the second; [Completed, Expired] give the first.
        /// </summary>
        static IUserProgramStatusInfoModel FindAppropriateStatusInfoModel(IUserProgramsManager manager, Guid programId, Guid? userProgramStatusId) {
            IUserProgramStatusInfoModel userProgramsStatusInfo = null;
            //If userProgramStatusId has been specified => search by this Id.
            if (userProgramStatusId.HasValue) {
                userProgramsStatusInfo = manager.GetUserProgramsStatusInfo(userProgramStatusId.Value);
            } else if (manager.IsPrepared) {//Got from cache
                // Materialized once so the three FirstOrDefault passes below do not re-run the
                // cache query.
                var statusInfoList = manager.GetUserProgramsStatusInfoList().Where(s => s.ProgramId == programId).ToList();
                //Should be absolutely firstly open concrete,
                //         secondly is taking after last status.
                //         thirdly any other
                //firstly:
                userProgramsStatusInfo = statusInfoList.FirstOrDefault(s => s.CurrentStatus == ProgramStatus.Started);
                if (userProgramsStatusInfo == null) {
                    //secondly:
                    userProgramsStatusInfo = statusInfoList.FirstOrDefault(s => s.CanBeStarted);
                }
                if (userProgramsStatusInfo == null) {
                    //thirdly:
                    userProgramsStatusInfo = statusInfoList.FirstOrDefault();
                }
            }

            return userProgramsStatusInfo;
        }

        /// <summary>
        /// Open Program with ViewModel;
        /// </summary>
        /// <param name="token">Used stop preparing(loading data) during continue background operation.</param>
        public static async Task OpenProgram(this IBaseViewModel viewModel, IUserProgramStatusInfoModel programStatusInfo, CancellationToken token, bool animated) {
            // The version gate comes before any navigation. When the app is too old, the update
            // dialog is the only outcome.
            if (programStatusInfo.Program.IsNeedToUpdateTheApp()) {
                await viewModel.ShowNeedToUpdateDialog();
                return;
            }
            
            // Startable programs go straight to the details screen, with no content preparation.
            if (programStatusInfo.CanBeStarted) {
                (ProgramsNavigationParameter parameter, MvvmCross.Core.ViewModels.MvxBundle parameters) = GetParameters(programStatusInfo.ProgramId, programStatusInfo.UserProgramStatusId, animated);
                await viewModel.NavigationService.Navigate<ProgramDetailsViewModel, ProgramsNavigationParameter>(parameter, parameters);
                return;
            }

            var manager = Manager.CurrentUserProgramsManager;
            // The status data manager is keyed by both ids and handles content preparation and
            // status details for this program instance.
            var programStatusManager = manager.GetProgramStatusDataManager(
                userProgramStatusId: programStatusInfo.UserProgramStatusId,
                programId: programStatusInfo.ProgramId);

            //Check if Program needs to be prepared (download content). In case when we have internet connection and we have to update program.
            //Also if program content is not prepared - just download it.
            if (programStatusManager.NeedsToBePrepared(programStatusInfo.Program.ModifiedDate)) {
                // The program's ModifiedDate decides whether cached content is out of date, and
                // the same date is passed to PrepareProgramAsync.
                viewModel.ShowBlockingLoaderWithMessage(true, GetLoadingMessage(programStatusInfo));
                // The token lets preparation stop early. On cancellation the method returns
                // without navigating or running the code after the switch.
                ResponseWrapper<bool> response = await programStatusManager.PrepareProgramAsync(programStatusInfo.Program.ModifiedDate, token);
                if (token.IsCancellationRequested) {
                    return;
                }
                switch (response.Status) {
                    case NetworkStatus.Success: {
                            // A successful response with a false result means no content was
                            // delivered, so the user gets a toast instead of navigation.
                            if (response.Result) {
                                //Navigate to program overview
                                IUserProgramStatusDetailsModel currentState = programStatusManager.GetStatusDetails(programStatusInfo.StatusHistory);
                                await viewModel.NavigateToProgram(currentState, animated);
                            } else {
                                Mvx.Resolve<IToastHelper>().ShowMessage(message: "We're sorry, this program isn't available yet.", type: ToastType.Default);
                            }
                        }
                        break;
                    default:
                        await viewModel.DefaultHandlingOnFailedResponse(response.Status);
                        break;
                }
                // Reached after navigation, the toast or the failure handling, so the loader is
                // hidden in every non-cancelled outcome.
                viewModel.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
            } else {
                //Navigate to program overview
                IUserProgramStatusDetailsModel currentState = programStatusManager.GetStatusDetails(programStatusInfo.StatusHistory);
                await viewModel.NavigateToProgram(currentState, animated);
            }
        }

        /// <summary>
        /// The checks run in order, so the meal program id takes priority over status. A completed
        /// meal program gets the meal message, and any other completed program gets the recap
        /// message.
        /// </summary>
        static string GetLoadingMessage(IUserProgramStatusInfoModel programStatusInfo) {
            if (programStatusInfo.ProgramId == ProgramsManager.MealsMadeEasyProgramId) {
                return "Hope you're hungry. We're loading tasty meal plans for you!";
            }
            if (programStatusInfo.CurrentStatus == ProgramStatus.Completed) {
                return "Assembling all of the awesome work you did. Just a moment!";
            }
            return "We think you're really going to like this one. Hold on while it loads!";
        }

        static async Task ShowNeedToUpdateDialog(this IBaseViewModel model) {
            // The cast assumes every caller also implements IBaseAlbevanViewModel. Any other
            // IBaseViewModel throws InvalidCastException here.
            var isConfirmed = await ((IBaseAlbevanViewModel)model).AlertDialogService.ShowConfirmationDialog("Time to update!",
                "You need the latest version of the app to access this program.", "Update", "Cancel");
            // Only a confirmed dialog opens the store. Cancel just returns, and the program stays
            // closed.
            if (isConfirmed) {
                ApplicationManager.OpenHealthAppOnStore();
            }
        }

        /// <summary>
        /// Maps the prepared status to a screen: pre-start and ended states go to details, Started
        /// goes to an overview, and Completed goes to a recap. Any other status throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        static async Task NavigateToProgram(this IBaseViewModel viewModel, IUserProgramStatusDetailsModel programStatusDetailsModel, bool animated) {
            switch (programStatusDetailsModel.CurrentStatus) {
                case ProgramStatus.Free:
                case ProgramStatus.Priced:
                case ProgramStatus.Purchased:
                case ProgramStatus.Enrolled:
                case ProgramStatus.Cancelled:
                case ProgramStatus.Expired:
                    {
                        (ProgramsNavigationParameter parameter, MvvmCross.Core.ViewModels.MvxBundle parameters) = GetParameters(programStatusDetailsModel.ProgramId, programStatusDetailsModel.UserProgramStatusId, animated);
                        await viewModel.NavigationService.Navigate<ProgramDetailsViewModel, ProgramsNavigationParameter>(parameter, parameters);
                        break;
                    }

                case ProgramStatus.Started:
                    await PushToAproppriateOverview(viewModel, programStatusDetailsModel, animated);
                    break;

                case ProgramStatus.Completed:
                    await PushToAproppriateRecap(viewModel, programStatusDetailsModel, animated);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("Wrong or unsupported Program status.");
            }
        }

        /// <summary>
        /// Uses the same navigation arguments as the details route. Only the target view model
        /// changes with HasProgressOverview.
        /// </summary>
        static async Task PushToAproppriateOverview(this IBaseViewModel viewModel,
            IUserProgramStatusDetailsModel statusDetailsModel, bool animated) {
            (ProgramsNavigationParameter parameter, MvvmCross.Core.ViewModels.MvxBundle parameters) = GetParameters(statusDetailsModel.ProgramId, statusDetailsModel.UserProgramStatusId, animated);

            // Programs without a progress overview get the overview screen with no tabs.
            if (statusDetailsModel.Program.HasProgressOverview) {
                await viewModel.NavigationService.Navigate<ProgramOverviewViewModel, ProgramsNavigationParameter>(parameter, parameters);
            } else {
                await viewModel.NavigationService.Navigate<ProgramOverviewNoTabsViewModel, ProgramsNavigationParameter>(parameter, parameters);
            }
        }

        /// <summary>
        /// Mirrors the overview choice for completed programs: the tabbed recap only when the
        /// program has a progress overview.
        /// </summary>
        static async Task PushToAproppriateRecap(this IBaseViewModel viewModel,
            IUserProgramStatusDetailsModel statusDetailsModel, bool animated) {
            (ProgramsNavigationParameter parameter, MvvmCross.Core.ViewModels.MvxBundle parameters) = GetParameters(statusDetailsModel.ProgramId, statusDetailsModel.UserProgramStatusId, animated);

            if (statusDetailsModel.Program.HasProgressOverview) {
                await viewModel.NavigationService.Navigate<ProgramRecapViewModel, ProgramsNavigationParameter>(parameter, parameters);
            } else {
                await viewModel.NavigationService.Navigate<Modules.Programs.ViewModels.Program.Recap.ProgramRecapNoTabsViewModel, ProgramsNavigationParameter>(parameter, parameters);
            }
        }

        /// <summary>
        /// Returns true only when the program's minimum version parses and is strictly greater than
        /// the app version. An unparseable or null minimum means no update is required. For
        /// example, app "2.3.1-beta" becomes 2.3.1, and a minimum of "2.4" gives 2.4 &gt; 2.3.1, so
        /// true.
        /// </summary>
        static bool IsNeedToUpdateTheApp(this IProgramInfoModel programModel) {
            //Remove additional characters in verion (such as "beta") 
            string appVersionStr = System.Text.RegularExpressions.Regex.Replace(AppSettings.AppVersion, "[^0-9.]", "");
            // Unlike the TryParse below, this constructor throws when the stripped string is empty
            // or not a valid version, such as a single number with no dot.
            var currentAppVersion = new Version(appVersionStr);
            return Version.TryParse(programModel.MinimumAppVersion, out Version minimumAppVersion) && minimumAppVersion > currentAppVersion;
        }

        /// <summary>
        /// Builds both navigation arguments. The meal program id selects the Meals tab bar, and
        /// every other id, including Guid.Empty, selects LetsGo.
        /// </summary>
        static (ProgramsNavigationParameter parameter, MvvmCross.Core.ViewModels.MvxBundle bundle) GetParameters(Guid programId, Guid userProgramStatusId, bool animated) {
            bool isMealPlan = programId == ProgramsManager.MealsMadeEasyProgramId;
            var parameter = new ProgramsNavigationParameter(programId, userProgramStatusId);
            TabBarType tabBarType = isMealPlan ? TabBarType.Meals : TabBarType.LetsGo;
            var parameters = new MvvmCross.Core.ViewModels.MvxBundle();
            // The bundle carries one tuple of the animation flag, the tab bar type and a constant
            // true. Receivers must read the same tuple shape.
            parameters.Write((animated, tabBarType, true));
            return (parameter, parameters);
        }
    }
}
