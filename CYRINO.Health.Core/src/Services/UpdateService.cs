/*
 * Throttled refresh for the current member: each Request may fetch new local messages and refresh
 * the member profile, each only once its last update time plus a configured number of minutes has
 * passed. The two requests run in parallel; a successful profile refresh records the time in
 * settings and publishes MemberUpdatedMessage. A static flag drops calls while one is running, and
 * exceptions are logged instead of thrown. The member is captured on first use and kept until
 * OnLogout clears it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Messages;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Mobile.Util;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Services
{
    public class UpdateService : IUpdateService
    {
        /// <summary>
        /// Static, so the guard and both timestamps are shared by every UpdateService instance.
        /// </summary>
        private static bool _inProcess;
        private static DateTime _lastUpdate = DateTime.MinValue;
        private static DateTime _lastMessageUpdate = DateTime.MinValue;
        private IMember _member;
        private readonly ILoginService _loginService;
        private readonly IMvxMessenger _messanger;

        /// <summary>
        /// Strictly later: with a 30-minute interval and a last update at 10:00 UTC, 10:30 exactly
        /// is still too early and 10:30:01 is allowed.
        /// </summary>
        private bool IsAllowedToUpdate => _lastUpdate.AddMinutes(Constants.FrequencyMembershipUpdateTime) < DateTime.UtcNow;

        private bool IsAllowToGetMessages => _lastMessageUpdate.AddMinutes(Constants.FrequencyMessagesUpdateTime) < DateTime.UtcNow;

        public UpdateService(ILoginService loginService, IMvxMessenger messanger)
        {
            _loginService = loginService;
            _messanger = messanger;
        }

        public async Task Request()
        {
            if (_inProcess)
                return;

            _inProcess = true;

            try
            {
                ISettingsService settingsService = Mvx.Resolve<ISettingsService>();
                ILocalMessageService localMessageService = Mvx.Resolve<ILocalMessageService>();

                // The member is taken from the login service once and reused until OnLogout, so a
                // member who logs in later is not seen before then.
                _member = _member ?? _loginService.CurrentMember;

                // No member or no membership id means nothing to refresh; the finally block still
                // clears the guard.
                if (string.IsNullOrEmpty(_member?.MembershipId))
                    return;

                Task requestingMessagesTask = null;
                Task<ResponseWrapper<IMember>> memberRequestTask = null;
                var requestTasks = new List<Task>();

                // Both timestamps are read again from the message service and settings on each
                // call, so the static fields only hold the latest values read.
                _lastMessageUpdate = localMessageService.GetLastUpdatedDate(_member.PartyId);

                if (IsAllowToGetMessages)
                {
                    requestingMessagesTask = localMessageService.RequestNewMessages(_member.PartyId);
                    requestTasks.Add(requestingMessagesTask);
                }

                _lastUpdate = settingsService.UserLastUpdate;

                if (IsAllowedToUpdate)
                {
                    memberRequestTask = _loginService.RefreshCurrentMemberAsync();

                    requestTasks.Add(memberRequestTask);
                }

                // A failure in either task is rethrown by this await and logged by the catch
                // blocks below, which also skips the publish.
                if (requestTasks.Count > 0)
                    await Task.WhenAll(requestTasks).ConfigureAwait(false);

                if (memberRequestTask != null)
                {
                    // The task has already completed here, so this await only reads its result.
                    ResponseWrapper<IMember> requestMemberResult = await memberRequestTask;
                    if (requestMemberResult.Success)
                    {
                        // The interval restarts only after a successful refresh, so a failed
                        // refresh is tried again on the next Request.
                        settingsService.UserLastUpdate = DateTime.UtcNow;

                        _messanger.Publish(new MemberUpdatedMessage(this, requestMemberResult.Result));
                    }
                }
            }
            catch (AggregateException ex)
            {
                foreach (Exception e in ex.InnerExceptions)
                {
                    Logger.Error(e.Message);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            finally
            {
                // Cleared on every exit, including the early return and errors, so later requests
                // can run.
                _inProcess = false;
            }
        }

        public void OnLogout()
        {
            _member = null;
        }
    }
}
