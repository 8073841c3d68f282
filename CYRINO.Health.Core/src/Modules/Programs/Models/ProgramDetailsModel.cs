/*
 * Builds a detailed program model from a database program. The base constructor maps the summary
 * fields, and this class adds session groups, measurements, collections and a feature toggle. Null
 * child collections on the entity become empty lists, so the lookup methods can flatten
 * SessionGroups, then their sessions, then each session's content without checking the groups list
 * for null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
    internal class ProgramDetailsModel : ProgramInfoModel, IProgramDetailsModel
    {
        public List<SessionGroupModel> SessionGroups { get; }
        public List<MeasurementModel> Measurements { get; }
        public List<CollectionModel> Collections { get; }

        public FeatureToggleModel FeatureToggle { get; }

        /// <summary>
        /// Base fields are mapped first by the base constructor; each child entity is wrapped in
        /// its own model in source order.
        /// </summary>
        public ProgramDetailsModel(DBProgram dbProgram) : base(dbProgram)
        {
            SessionGroups = dbProgram.SessionGroups == null
                ? new List<SessionGroupModel>()
                : dbProgram.SessionGroups.Select(sg =>
                    new SessionGroupModel(sg)).ToList();

            Measurements = dbProgram.ProgramMeasurements == null
                ? new List<MeasurementModel>()
                : dbProgram.ProgramMeasurements.Select(x => new MeasurementModel(x)).ToList();

            Collections = dbProgram.Collections == null
                ? new List<CollectionModel>()
                : dbProgram?.Collections.Select(c => new CollectionModel(c)).ToList();

            // A new wrapper is created whatever the entity holds, so FeatureToggle is non-null
            // once construction finishes.
            FeatureToggle = new FeatureToggleModel(dbProgram.FeatureToggle);
        }

        /// <summary>
        /// True when any of the three progress sections is switched on; ShowRunningHistory is not
        /// counted here.
        /// </summary>
        public bool HasProgressOverview => FeatureToggle != null && 
            (FeatureToggle.HasMeasurements || FeatureToggle.HasProgramGoals || FeatureToggle.HasSessionGroupGoals);

        public SessionContentModel FindSessionContent(Guid sessionContentId)
        {
            // Returns the first content with a matching id in group, then session order, or null
            // when none match.
            return SessionGroups.SelectMany(sg => sg.Sessions).SelectMany(session => session.SessionContent)
                .FirstOrDefault(content => content.SessionContentId == sessionContentId);
        }

        public List<SessionContentModel> FindProgramSessionContent(ContentType contentType)
        {
            // Collects every match across all sessions in order; returns an empty list rather than
            // null when none match.
            return SessionGroups.SelectMany(sg => sg.Sessions).SelectMany(session => session.SessionContent)
                .Where(content => content.ContentType == contentType).ToList();
        }
    }
}
