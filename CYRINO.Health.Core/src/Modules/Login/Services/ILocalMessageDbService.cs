/*
 * Abstracts local message storage: reading messages by membership id, marking one deleted or
 * viewed, clearing expired ones and saving new batches.
 */
using System.Collections.Generic;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using System.Linq.Expressions;

namespace CYRINO.Health.Core.Modules.Login.Services
{
    public interface ILocalMessageDbService
    {
        List<DBMessage> GetMessages(int membershipId);
        void MarkMessageAsDeleted(int messageId);
        void MarkMessageAsViewed(int messageId);
        void ClearExpiredMessages();

        void SaveNewMessages(List<DBMessage> messages);
    }
}
