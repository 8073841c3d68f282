/*
 * Groups session groups under a program. Each new instance gets an identifier from
 * GuidComb.GenerateComb and a creation stamp, and ModifiedDate stays null until set.
 */
using System;
using System.Collections.Generic;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class Collection : IAuditInfo
    {
        public Collection()
        {
            CollectionId = GuidComb.GenerateComb();
            // DateTime.Now is local machine time, not UTC, so CreatedDate values depend on the
            // server's time zone.
            CreatedDate = DateTime.Now;
        }

        public Guid CollectionId { get; set; }
        public Guid ProgramId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int? OrderBy { get; set; }

        public virtual ICollection<SessionGroup> SessionGroups { get; set; } = new List<SessionGroup>();

        #region IAuditInfo
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        #endregion
    }
}
