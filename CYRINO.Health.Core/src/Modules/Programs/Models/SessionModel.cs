/*
 * Read-only model of one session, built from its database entity plus the owning program's id
 * passed in separately. Its content entries become SessionContentModel objects, and each one
 * receives this session's group id and the program id. ProgramId is the only property that stays
 * settable after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
    public class SessionModel : ISessionModel
    {
        public Guid ProgramId { get; set; }
        public Guid SessionId { get; }
        public Guid SessionGroupId { get; }
        public string Name { get; }
        public string Description { get; }
        public DurationInterval DurationInterval { get; }
        public int DurationValue { get; }
        public bool? TrackGoals { get; }
        public int? OrderBy { get; }
        public DateTime? InactiveDate { get; }
        public DateTime CreatedDate { get; }
        public DateTime? ModifiedDate { get; }            
        /// <summary>
        /// Starts empty, so a null session still leaves a non-null, empty content list.
        /// </summary>
        public List<SessionContentModel> SessionContent { get; } = new List<SessionContentModel>();

        public SessionModel(DBSession session, Guid programId)
        {
            // On null the program id is not stored either, and every property keeps its default.
            if (session == null)
                return;

            ProgramId = programId;
            SessionId = session.SessionId;
            SessionGroupId = session.SessionGroupId;
            Name = session.Name;
            Description = session.Description;
            DurationInterval = session.DurationInterval;
            DurationValue = session.DurationValue;
            TrackGoals = session.TrackGoals;
            OrderBy = session.OrderBy;
            InactiveDate = session.InactiveDate;
            CreatedDate = session.CreatedDate;
            ModifiedDate = session.ModifiedDate;
            // Relies on SessionGroupId having been copied above, so that assignment must stay
            // before this line.
            SessionContent = session.SessionContent.Select(x => new SessionContentModel(x, SessionGroupId, programId)).ToList();
        }
    }
}
