/*
 * Runs an action only after making sure the signed-in member's session is usable. IsExpired reads
 * the member's session start. When the session has expired, GetAuthStatusIfNeedAsync reauthorizes
 * through the membership service behind a blocking loader; otherwise it only checks the connection
 * and reports success. The public method then runs the action, logs the member out, or passes
 * failures to the view model's default handling. Exceptions, including those from the action, are
 * tracked and not rethrown.
 */
using System;
using MvvmCross.Platform;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Login.Models;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Helpers
{
    public static class SsoChecker
    {
        /// <summary>
        /// Both services are resolved once, when the class is first used, and every call shares
        /// them.
        /// </summary>
        private static readonly IMembershipService MembershipService = Mvx.Resolve<IMembershipService>();
        private static readonly ILoginDataManager LoginDataManager = Mvx.Resolve<ILoginDataManager>();

        /// <summary>Executes action with correct Sso</summary>
        /// <param name="model">model could be null if execution result doesn't matter</param>
        /// <param name="action">action to be executed</param>
        /// <returns></returns>
        public static async Task ExecuteWithUpdatingSsoIfNeedAsync(this IBaseViewModel model, Action action)
        {
            // Wraps the synchronous action in a completed task, so both overloads share one flow.
            await ExecuteWithUpdatingSsoIfNeedAsync(model, () =>
            {
                action();
                return Task.FromResult(true);
            });
        }

        public static async Task ExecuteWithUpdatingSsoIfNeedAsync(this IBaseViewModel model, Func<Task> action)
        {
            try
            {
                // With no current member, IsExpired is null and nothing runs, not even the action.
                if (IsExpired.HasValue)
                {
                    var authResponse = await GetAuthStatusIfNeedAsync(model, IsExpired.Value);
                    if (authResponse.NetStatus == NetworkStatus.Success)
                    {
                        switch (authResponse.AuthStatus)
                        {
                            case AuthorizationStatus.Success:
                            // A ChangePassword result still counts as authorized, so the action
                            // runs.
                            case AuthorizationStatus.ChangePassword:
                                await action();
                                break;
                            case AuthorizationStatus.InvalidCredentials:
                                var currentMember = MembershipService.CurrentMember;
                                if (currentMember == null)
                                {
                                    throw new InvalidOperationException($"{nameof(ExecuteWithUpdatingSsoIfNeedAsync)}. Current member is null.");
                                }

                                string memberId = currentMember.LocalState?.UserName ?? string.Empty;
                                // Invalid credentials log the member out by user name, or by an
                                // empty name when local state has none; the action does not run.
                                LoginDataManager.LogOut(true, memberId);
                                break;
                            case AuthorizationStatus.Unknown:
                                await model.DefaultHandlingOnFailedResponse(NetworkStatus.Undefined);
                                break;
                        }

                        return;
                    }

                    // Any network status other than Success reaches this default failure handling
                    // with that status, and the action is skipped.
                    await model.DefaultHandlingOnFailedResponse(authResponse.NetStatus);
                }
            }
            catch (InvalidOperationException ex)
            {
                // An InvalidOperationException, raised here for a missing member or view model, is
                // tracked with false; any other exception is tracked with true.
                ex.TrackException(false, ex.TraceMessage());
            }
            catch (Exception ex)
            {
                ex.TrackException(true, ex.TraceMessage());
            }
        }

        private static async Task<AuthorizationResult> GetAuthStatusIfNeedAsync(IBaseAlbevanViewModel model, bool isExpired)
        {
            AuthorizationResult authorizationResult;
            // Only the expired path checks the view model for null; the other path calls
            // CheckConnection on it directly.
            if (isExpired)
            {
                var currentMember = MembershipService.CurrentMember;
                if (currentMember == null)
                {
                    throw new InvalidOperationException($"{nameof(GetAuthStatusIfNeedAsync)}. Current member is null.");
                }
                if (model == null)
                {
                    throw new InvalidOperationException("ViewModel can't be null to perform Sso Update");
                }

                try
                {
                    int partyId = currentMember.PartyId;

                    model.ShowBlockingLoaderWithMessage(true, "Hang on. Your download is in process.");
                    authorizationResult = await MembershipService.AuthorizeAsync(partyId).ConfigureAwait(false);
                }
                finally
                {
                    // The finally block hides the loader whether authorization returns or throws.
                    model.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
                }
            }
            else
            {
                var netStatus = await model.CheckConnection();
                // Without expiry no server call is made: the connection status alone decides, and
                // authorization is treated as successful.
                authorizationResult = new AuthorizationResult { NetStatus = netStatus, AuthStatus = AuthorizationStatus.Success };
            }

            return authorizationResult;
        }

        private static bool? IsExpired
        {
            get
            {
                var member = MembershipService.CurrentMember;
                if (member == null)
                {
                    return null;
                }

                return DateTimeHelper.IsPassedSsoExpirationTime(member.LocalState.SessionStartDate);
            }
        }
    }
}
