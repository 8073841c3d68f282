/*
 * Builds a session group model from its database entity. It copies the scalar fields and converts
 * the nested goal sets and sessions into their own models. The group's ProgramId is handed down to
 * each SessionModel, because that constructor takes the program id separately from the session
 * entity. A null entity leaves every field at its default and both collections empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
    public class SessionGroupModel : ISessionGroupModel
    {
        public Guid ProgramId { get; set; }
        public Guid SessionGroupId { get; set; }
        public int? OrderBy { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Theme { get; set; }
        public string CompletionMessage { get; set; }
        public int? GoalCountMin { get; set; }
        public int? GoalCountMax { get; set; }
        public bool? GoalAllowUserGenerated { get; set; }
        public string ImageUrl { get; set; }
        public DateTime? InactiveDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        /// <summary>
        /// Initialized so the list is empty, not null, when the constructor returns early on a null
        /// entity.
        /// </summary>
        public List<SessionModel> Sessions { get; set; } = new List<SessionModel>();
        /// <summary>
        /// Get-only, so only the constructor can replace the list; callers can still add to or
        /// remove from it afterwards.
        /// </summary>
        public List<SessionGroupGoalSetModel> SessionGroupGoalSets { get; } = new List<SessionGroupGoalSetModel>();

        public SessionGroupModel(DBSessionGroup sessionGroup)
        {
            // A null entity yields empty Guids, null strings and a default CreatedDate rather than
            // an exception.
            if (sessionGroup == null)
                return;

            SessionGroupId = sessionGroup.SessionGroupId;
            ProgramId = sessionGroup.ProgramId;
            OrderBy = sessionGroup.OrderBy;
            Name = sessionGroup.Name;
            Description = sessionGroup.Description;
            Theme = sessionGroup.Theme;
            CompletionMessage = sessionGroup.CompletionMessage;
            GoalCountMin = sessionGroup.GoalCountMin;
            GoalCountMax = sessionGroup.GoalCountMax;
            GoalAllowUserGenerated = sessionGroup.GoalAllowUserGenerated;
            ImageUrl = sessionGroup.ImageUrl;
            InactiveDate = sessionGroup.InactiveDate;
            CreatedDate = sessionGroup.CreatedDate;
            ModifiedDate = sessionGroup.ModifiedDate;
            // Replaces the initial empty list with one model per goal set on the entity.
            SessionGroupGoalSets = sessionGroup.SessionGroupGoalSets.Select(sg => new SessionGroupGoalSetModel(sg)).ToList();
            // Each session is given the program id read from the group entity.
            Sessions = sessionGroup.Sessions.Select(x => new SessionModel(
                x, sessionGroup.ProgramId))
                .ToList();
        }
    }
}
