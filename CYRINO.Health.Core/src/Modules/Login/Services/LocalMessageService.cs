using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Login.MvxMessages;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Services.Membership;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Login.Services
{
    /// <summary>
    /// In-app messages of a member: kept in the local store, refreshed from the server, and
    /// announced with a LocalNotificationMessage carrying the unread count. A null party id means
    /// the current member.
    /// </summary>
    public class LocalMessageService : ILocalMessageService
    {
        public const string NewMessagesLoadedEventName = "NewMessagesLoaded";

        protected readonly ILocalMessageDbService _dbService;
        protected readonly IMembershipService _membershipService;
        protected readonly ILocalMessageApiService _apiService;
        protected readonly IMvxMessenger _messenger;

        public LocalMessageService(
            ILocalMessageDbService messageDbService,
            ILoginService loginService,
            ILocalMessageApiService apiService,
            IMvxMessenger messenger)
        {
            _dbService = messageDbService;
            _membershipService = loginService;
            _apiService = apiService;
            _messenger = messenger;
        }

        protected IMember GetMember(int? partyId)
        {
            return partyId.HasValue ? _membershipService.GetUser(partyId.Value) : _membershipService.CurrentMember;
        }

        /// <summary>
        /// Expired messages are cleared first; deleted ones are not returned. Null without a member.
        /// </summary>
        public List<DBMessage> ReadSavedMessages(int? partyId = null)
        {
            var member = GetMember(partyId);

            if (member == null)
            {
                return null;
            }

            _dbService.ClearExpiredMessages();
            return _dbService.GetMessages(Convert.ToInt32(member.MembershipId));
        }

        /// <summary>
        /// Marks a message deleted and announces the new unread count of the current member.
        /// </summary>
        public void DeleteMessage(int id)
        {
            _dbService.MarkMessageAsDeleted(id);
            NotifyMessagesUpdated(_membershipService.CurrentMember.PartyId);
        }

        /// <summary>
        /// Marks a message read and announces the new unread count of the current member.
        /// </summary>
        public void MarkMessageAsViewed(int id)
        {
            _dbService.MarkMessageAsViewed(id);
            NotifyMessagesUpdated(_membershipService.CurrentMember.PartyId);
        }

        public int GetUnreadCount(int? partyId = null)
        {
            return ReadSavedMessages(partyId)?.Count(m => !m.Viewed) ?? 0;
        }

        /// <summary>
        /// Saves the messages the server holds for the member, records the loaded event and
        /// notifies listeners. A failed download changes nothing.
        /// </summary>
        public virtual async Task RequestNewMessages(int? partyId)
        {
            var member = GetMember(partyId);

            if (member == null)
            {
                throw new KeyNotFoundException("Current user not exists");
            }

            var response = await _apiService.DownloadLocalNotifications(member.MembershipId);

            if (!response.Success || response.Result == null)
            {
                return;
            }

            _dbService.SaveNewMessages(response.Result.Select(n => new DBMessage(n)).ToList());
            _membershipService.SaveMemberEvent(NewMessagesLoadedEventName, member.PartyId, DateTime.UtcNow, null);
            NotifyMessagesUpdated(member.PartyId);
        }

        /// <summary>
        /// The time of the last load, or DateTime.MinValue when messages were never loaded.
        /// </summary>
        public DateTime GetLastUpdatedDate(int? partyId)
        {
            var lastLoaded = GetMember(partyId)?.LocalState?.Events?
                .FirstOrDefault(e => e.Name == NewMessagesLoadedEventName);

            return lastLoaded?.Date ?? DateTime.MinValue;
        }

        protected void NotifyMessagesUpdated(int partyId)
        {
            _messenger.Publish(new LocalNotificationMessage(this, GetUnreadCount(partyId), partyId));
        }

        /// <summary>
        /// Sample messages for QA, one of each redirect type, valid for a month from today.
        /// </summary>
        protected Task<List<DBMessage>> GetMockedMessages(int membershipId)
        {
            var today = DateTime.UtcNow.Date;

            return Task.FromResult(new List<DBMessage>
            {
                new DBMessage(membershipId, "Welcome", "Welcome to your messages.", today, today.AddMonths(1),
                    MessageRedirectType.None, null, AccountDataManager.AdHocMessageType, false, false) { MessageId = 1 },
                new DBMessage(membershipId, "New videos", "New workout videos are waiting for you.", today, today.AddMonths(1),
                    MessageRedirectType.Internal, AccountDataManager.VideosMessageType, AccountDataManager.VideosMessageType, false, false) { MessageId = 2 },
                new DBMessage(membershipId, "Your account", "Review your account details.", today, today.AddMonths(1),
                    MessageRedirectType.External, AccountDataManager.AccountMessageType, AccountDataManager.AccountMessageType, false, false) { MessageId = 3 },
            });
        }
    }
}
