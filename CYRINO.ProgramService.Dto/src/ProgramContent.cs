/*
 * One piece of content attached directly to a program, with its type, category, name, location and
 * sort order. The constructor assigns a new identifier, a local-time CreatedDate and an empty tag
 * list.
 */
using System;
using System.Collections.Generic;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class ProgramContent : IContent, IAuditInfo
    {
        public ProgramContent()
        {
            ProgramContentId = GuidComb.GenerateComb();
            CreatedDate = DateTime.Now;
            Tags = new List<Tag>();
        }

        public Guid ProgramContentId { get; set; }

        public Guid ProgramId { get; set; }

        public ContentType ContentType { get; set; }

        public string ContentCategory { get; set; }

        public string ContentName { get; set; }

        public string ContentUri { get; set; }

        public int? OrderBy { get; set; }

        /// <summary>
        /// Nullable, so content may have no inactive date. It is a DateTime, while Program's
        /// run-time dates are DateTimeOffset.
        /// </summary>
        public DateTime? InactiveDate { get; set; }

        #region IAuditInfo
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        #endregion

        public virtual ICollection<Tag> Tags { get; set; }
    }
}
