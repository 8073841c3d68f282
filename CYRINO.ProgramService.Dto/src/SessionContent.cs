/*
 * One content item inside a session: what it is, where it lives, how it is described and prompted,
 * its duration and its tags. The constructor assigns a new identifier, a local-time CreatedDate
 * and an empty tag list. The same type is also used for the summary item that Session and
 * SessionGroup reference.
 */
using System;
using System.Collections.Generic;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class SessionContent : IContent, IAuditInfo
    {
        public SessionContent()
        {
            SessionContentId = GuidComb.GenerateComb();
            CreatedDate = DateTime.Now;
            Tags = new List<Tag>();
        }

        public Guid SessionContentId { get; set; }

        public Guid SessionId { get; set; }

        public ContentType ContentType { get; set; }

        public string ContentCategory { get; set; }

        public string ContentName { get; set; }

        public string ContentDescription { get; set; }

        public string ImageUrl { get; set; }

        public string ContentHelp { get; set; }

        public string ContentUri { get; set; }

        public string PostActionPrompt { get; set; }

        public string PostActionCheer { get; set; }

        public int? OrderBy { get; set; }

        /// <summary>
        /// Both duration fields are nullable here, so content may carry no numeric duration at all.
        /// DurationText is a separate string and is not computed from them.
        /// </summary>
        public DurationInterval? DurationInterval { get; set; }

        public int? DurationValue { get; set; }

        public string DurationText { get; set; }

        public DateTime? InactiveDate { get; set; }

        #region IAuditInfo
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        #endregion

        /// <summary>
        /// Tags
        /// </summary>
        public virtual ICollection<Tag> Tags { get; set; }
    }
}
