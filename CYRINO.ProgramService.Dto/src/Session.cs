/*
 * One session inside a session group, with display fields, a duration, a goal-tracking flag, its
 * content items and an optional summary item. Construction assigns a new identifier, a local-time
 * CreatedDate and an empty content list.
 */
using System;
using System.Collections.Generic;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class Session: IAuditInfo
    {
        public Session()
        {
            SessionId = GuidComb.GenerateComb();
            CreatedDate = DateTime.Now;
            SessionContent = new List<SessionContent>();
        }

        public Guid SessionId { get; set; }

        public Guid SessionGroupId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string ImageUrl { get; set; }

        public DurationInterval DurationInterval { get; set; }

        /// <summary>
        /// Non-nullable, so this reads 0 until assigned, whereas SessionContent makes both of its
        /// duration fields nullable.
        /// </summary>
        public int DurationValue { get; set; }

        public bool? TrackGoals { get; set; }

        public int? OrderBy { get; set; }

        public DateTime? InactiveDate { get; set; }

        #region IAuditInfo
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        #endregion

        public virtual ICollection<SessionContent> SessionContent { get; set; }
        /// <summary>
        /// SummaryContentId and SummaryContent are separate properties. Assigning the object does
        /// not fill in the id, so both must be kept in step.
        /// </summary>
        public Guid? SummaryContentId { get; set; }
        public SessionContent SummaryContent { get; set; }
    }
}
