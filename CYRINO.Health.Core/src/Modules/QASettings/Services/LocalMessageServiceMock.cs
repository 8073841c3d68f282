/*
 * Swaps the message download for mocked messages when the QA message switch is on, and otherwise
 * uses the normal service. The mock path still saves the messages, records the loaded event with
 * the current UTC time and notifies listeners, so the rest of the app sees the same effects as a
 * real download.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Services.Membership;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.QASettings.Services
{
    public class LocalMessageServiceMock : LocalMessageService
    {
        public LocalMessageServiceMock(
            ILocalMessageDbService messageDbService,
            ILoginService loginService,
            ILocalMessageApiService apiService,
            IMvxMessenger messenger)
            : base(
                  messageDbService,
                  loginService,
                  apiService,
                  messenger)
        {
        }

        public override async Task RequestNewMessages(int? partyId)
        {
            if (CYRINO.Health.Core.QASettings.IsMockMessagesOn)
            {
                await RequestNewMessagesMock(partyId);
            }
            else
            {
                await base.RequestNewMessages(partyId);
            }
        }

        private async Task RequestNewMessagesMock(int? partyId)
        {
            var member = GetMember(partyId);

            if (member == null)
            {
                // A party id that resolves to no member stops here with an exception.
                throw new KeyNotFoundException("Current user not exists");
            }

            // MembershipId is stored as a string; non-numeric text makes this conversion throw,
            // and null gives 0.
            var membershipId = System.Convert.ToInt32(member.MembershipId);
            var messages = await GetMockedMessages(membershipId);
            _dbService.SaveNewMessages(messages);
            _membershipService.SaveMemberEvent(NewMessagesLoadedEventName, member.PartyId, System.DateTime.UtcNow, null);
            NotifyMessagesUpdated(member.PartyId);
        }
    }
}
