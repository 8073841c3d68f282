/*
 * A group of sessions within a program, optionally placed in a Collection through CollectionId. It
 * has its own goal limits, completion message and link, images and an optional summary item.
 * Construction assigns a new identifier, a local-time CreatedDate, and empty goal-set and session
 * lists.
 */
using System;
using System.Collections.Generic;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class SessionGroup : IAuditInfo
    {
        public SessionGroup()
        {
            SessionGroupId = GuidComb.GenerateComb();
            CreatedDate = DateTime.Now;
            SessionGroupGoalSets = new List<SessionGroupGoalSet>();
            Sessions = new List<Session>();
        }

        public Guid SessionGroupId { get; set; }

        public Guid ProgramId { get; set; }

        public int? OrderBy { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Theme { get; set; }

        /// <summary>
        /// Completion message
        /// </summary>
        public string CompletionMessage { get; set; }

        /// <summary>
        /// Completion Action Url
        /// </summary>
        public string CompletionActionUrl { get; set; }

        #region Goal

        /// <summary>
        /// Goal count min
        /// </summary>
        public int? GoalCountMin { get; set; }
        /// <summary>
        /// Goal count max
        /// </summary>
        public int? GoalCountMax { get; set; }
        /// <summary>
        /// Goal allow user generated
        /// </summary>
        public bool? GoalAllowUserGenerated { get; set; }

        #endregion Goal

        /// <summary>
        /// Image Url
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// Uses DateTime, like the other inactive dates on session-level types, rather than the
        /// DateTimeOffset used by Program's dates.
        /// </summary>
        public DateTime? InactiveDate { get; set; }

        #region IAuditInfo
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        #endregion
        /// <summary>
        /// Nullable, so a group can belong to a program without being in any collection.
        /// Collection.SessionGroups is a separate list and is not updated when this value changes.
        /// </summary>
        public Guid? CollectionId { get; set; }

        public virtual ICollection<SessionGroupGoalSet> SessionGroupGoalSets { get; set; }
        public virtual ICollection<Session> Sessions { get; set; }
        /// <summary>
        /// The id and the SummaryContent object are independent properties, so keep both pointing
        /// at the same SessionContent.
        /// </summary>
        public Guid? SummaryContentId { get; set; }
        public SessionContent SummaryContent { get; set; }
        public string ImageThumbUrl { get; set; }
    }
}
