/*
 * Turns a stored session content row into a mutable model. It adds the group and program ids,
 * which the caller supplies, and derives a display Title. Title prefers the row's stored
 * DurationText. When that text is empty, Title is built from the duration value and interval, or
 * left as an empty string when there is no positive duration.
 */
using System;
using CYRINO.Health.Core.Modules.Programs.Extensions;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
    public class SessionContentModel : ISessionContentModel
    {
        public Guid SessionContentId { get; set; }
        public Guid SessionId { get; set; }
        public Guid SessionGroupId { get; set; }
        public Guid ProgramId { get; set; }
        public ContentType ContentType { get; set; }
        public string ContentCategory { get; set; }
        public string ContentName { get; set; }
        public string ContentDescription { get; set; }
        public string ContentHelp { get; set; }
        public string ContentUri { get; set; }
        public string PostActionPrompt { get; set; }
        public string PostActionCheer { get; set; }
        public int? OrderBy { get; set; }
        public DurationInterval DurationInterval { get; set; }
        public int? DurationValue { get; set; }
        public DateTime? InactiveDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        /// <summary>
        /// Get-only, so it is fixed by the constructor.
        /// </summary>
        public string Title { get; }

        public SessionContentModel(DBSessionContent sessionContent, Guid sessionGroupId, Guid programId)
        {
            // A null row returns early and leaves defaults: empty Guids, null strings and a null
            // Title rather than an empty one.
            if (sessionContent == null)
            {
                return;
            }

            SessionContentId = sessionContent.SessionContentId;
            SessionId = sessionContent.SessionId;
            ContentType = sessionContent.ContentType;
            ContentCategory = sessionContent.ContentCategory;
            ContentName = sessionContent.ContentName;
            ContentDescription = sessionContent.ContentDescription;
            ContentHelp = sessionContent.ContentHelp;
            ContentUri = sessionContent.ContentUri;
            PostActionPrompt = sessionContent.PostActionPrompt;
            PostActionCheer = sessionContent.PostActionCheer;
            OrderBy = sessionContent.OrderBy;
            InactiveDate = sessionContent.InactiveDate;
            CreatedDate = sessionContent.CreatedDate;
            ModifiedDate = sessionContent.ModifiedDate;
            DurationInterval = sessionContent.DurationInterval;
            DurationValue = sessionContent.DurationValue;
            // These two ids are taken from the caller's arguments, not from the row.
            SessionGroupId = sessionGroupId;
            ProgramId = programId;
            Title = sessionContent.DurationText;

            if (string.IsNullOrEmpty(Title))
            {
                // A null or zero value counts as no duration; for example, a value of 5 gives "5 "
                // followed by the interval's Display() text, lower-cased.
                var hasDuration = sessionContent.DurationValue.HasValue && sessionContent.DurationValue.Value > 0;
                Title = hasDuration
                    ? $"{sessionContent.DurationValue} {sessionContent.DurationInterval.Display()}".ToLower()
                    : string.Empty;
            }
        }
    }
}
