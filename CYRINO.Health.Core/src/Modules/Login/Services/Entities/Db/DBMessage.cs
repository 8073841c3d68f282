/*
 * Stores one in-app message as a SQLite row, either from explicit values or converted from a
 * LocalNotification. The conversion parses the notification's short date strings, falls back to
 * now and one month ahead when parsing fails, and copies the action type and details into the
 * redirect fields.
 */
using System;
using System.Globalization;

using CYRINO.Health.Core.Modules.Login.Models;
using CYRINO.Health.Core.Enums;

using SQLite;

namespace CYRINO.Health.Core.Modules.Login.Services.Entities.Db
{
    public class DBMessage
    {
        public DBMessage()
        {
        }

        /// <summary>
        /// Leaves MessageId at zero; this path never sets the key.
        /// </summary>
        public DBMessage(
            int memberId,
            string title,
            string text,
            DateTime date,
            DateTime expirationDate,
            MessageRedirectType messageRedirectType,
            string destinationPath,
            string link,
            bool viewed,
            bool deleted)
        {
            MembershipId = memberId;
            Title = title;
            Message = text;
            Date = date;
            ExpirationDate = expirationDate;
            MessageRedirectType = messageRedirectType;
            DestinationPath = destinationPath;
            Link = link;
            Viewed = viewed;
            Deleted = deleted;
        }

        /// <summary>
        /// Deleted is not assigned here and stays false.
        /// </summary>
        public DBMessage(LocalNotification message)
        {
            MessageId = message.Id ;

            // A MemberId that cannot be converted to an int makes this throw.
            MembershipId = Convert.ToInt32(message.MemberId);
            Title = message.Title;

            // Parses dates like 3/7/24 with the current culture, keeps only the calendar date and
            // labels it UTC without shifting it, so 7 March stays 7 March at midnight.
            if (DateTimeOffset.TryParseExact(message.Date, "M/d/yy", null, DateTimeStyles.AssumeLocal, out var localDate))
            {
                Date = DateTime.SpecifyKind(localDate.Date, DateTimeKind.Utc);
            }
            if (DateTimeOffset.TryParseExact(message.ExpirationDate, "M/d/yy", null, DateTimeStyles.AssumeLocal, out var localExpirationDate))
            {
                ExpirationDate = DateTime.SpecifyKind(localExpirationDate.Date, DateTimeKind.Utc);
            }

            // A failed or missing parse leaves the DateTime default, which this check detects;
            // both fallbacks use local time.
            if (Date == DateTime.MinValue)
            {
                Date = DateTime.Now;
            }

            if (ExpirationDate == DateTime.MinValue)
            {
                ExpirationDate = DateTime.Now.AddMonths(1);
            }

            MessageRedirectType = message.ActionType;
            DestinationPath = message.ActionDetails;
            Message = message.Message;
            // The notification's MessageType is stored in the Link column.
            Link = message.MessageType;
            Viewed = message.Viewed;
        }

        [Column("id")]
        [PrimaryKey]
        public int MessageId { get; set; }
        [Column("member_id")]
        public int MembershipId { get; set; }

        [Column("title")]
        public string Title { get; set; }

        [Column("text")]
        public string Message { get; set; }

        [Column("date")]
        public DateTime Date { get; set; }

        [Column("expiration_date")]
        public DateTime ExpirationDate { get; set; }

        [Column("message_redirect_type")]
        public MessageRedirectType MessageRedirectType { get; set; }

        [Column("destination_path")]
        public string DestinationPath { get; set; }

        [Column("link")]
        public string Link { get; set; }

        [Column("viewed")]
        public bool Viewed { get; set; }

        [Column("deleted")]
        public bool Deleted { get; set; }
    }
}
