/*
 * Stores a member's in-app messages in one local table reached through the shared DbWorker. Reads
 * filter by membership and skip deleted rows. Deleting and viewing only set flags on a stored row,
 * while expired rows are removed for good. Saving a download first carries over the flags already
 * stored, so the replace keeps them.
 */
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Abstractions;

namespace CYRINO.Health.Core.Modules.Login.Services
{
    /// <summary>
    /// Creates its table when constructed. Deleted messages stay as rows marked deleted, so a
    /// later download does not bring them back.
    /// </summary>
    public class LocalMessageDbService : BaseDbService, ILocalMessageDbService
    {
        public LocalMessageDbService(IDbWorker dbWorker) : base(dbWorker)
        {
            DbWorker.CreateTable<DBMessage>();
        }

        public List<DBMessage> GetMessages(int membershipId)
        {
            return DbWorker.GetAll<DBMessage>(m => m.MembershipId == membershipId && !m.Deleted);
        }

        public void MarkMessageAsDeleted(int messageId)
        {
            UpdateMessage(messageId, m => m.Deleted = true);
        }

        public void MarkMessageAsViewed(int messageId)
        {
            UpdateMessage(messageId, m => m.Viewed = true);
        }

        public void ClearExpiredMessages()
        {
            var now = DateTime.UtcNow;
            // now is taken once in UTC; a message expiring exactly now is kept, as the test is
            // strictly earlier.
            DbWorker.DeleteAll<DBMessage>(m => m.ExpirationDate < now);
        }

        /// <summary>
        /// A message already stored keeps its deleted and viewed marks.
        /// </summary>
        public void SaveNewMessages(List<DBMessage> messages)
        {
            foreach (var message in messages)
            {
                var stored = DbWorker.Find<DBMessage>(message.MessageId);

                if (stored != null)
                {
                    // OR keeps a flag set on either side: a stored row viewed earlier stays viewed
                    // even if the download says unviewed.
                    message.Deleted |= stored.Deleted;
                    message.Viewed |= stored.Viewed;
                }
            }

            DbWorker.InsertOrReplaceAll(messages);
        }

        private void UpdateMessage(int messageId, Action<DBMessage> modifyAction)
        {
            var message = DbWorker.Find<DBMessage>(messageId);

            // An unknown id is ignored, so marking a message that was already cleared does
            // nothing.
            if (message != null)
            {
                modifyAction(message);
                DbWorker.Update(message);
            }
        }
    }
}
