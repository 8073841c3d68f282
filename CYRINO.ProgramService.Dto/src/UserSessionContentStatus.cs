/*
 * A user's progress on one content item within a session, with start and completion dates, a
 * rating and a note. Construction assigns a new identifier and a local-time CreatedDate.
 */
using System;
using System.Collections.Generic;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class UserSessionContentStatus : IAuditInfo
    {
        public UserSessionContentStatus()
        {
            UserSessionContentStatusId = GuidComb.GenerateComb();
            CreatedDate = DateTime.Now;
        }

        public Guid UserProgramStatusId { get; set; }

        public Guid SessionId { get; set; }

        public Guid SessionContentId { get; set; }

        public Guid UserSessionContentStatusId { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? CompletionDate { get; set; }

        public string Rating { get; set; }

        public string Note { get; set; }

        #region IAuditInfo
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        #endregion

        /// <summary>
        /// Not created by the constructor, so a new instance holds null here until a list is
        /// assigned.
        /// </summary>
        public ICollection<MetaData> MetaData { get; set; }
    }
}
