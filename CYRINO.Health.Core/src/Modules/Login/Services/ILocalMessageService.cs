/*
 * Abstracts local messages for a party: reading saved ones, deleting or marking viewed, counting
 * unread, requesting new ones and reading the last update date; each party id is nullable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;

namespace CYRINO.Health.Core.Modules.Login.Services
{
    public interface ILocalMessageService
    {
        List<DBMessage> ReadSavedMessages(int? partyId = null);
        void DeleteMessage(int id);
        void MarkMessageAsViewed(int id);
        int GetUnreadCount(int? partyId = null);
        Task RequestNewMessages(int? partyId);
        DateTime GetLastUpdatedDate(int? partyId);
    }
}
