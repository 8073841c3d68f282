/*
 * Wraps a database feature-toggle row as read-only flags exposed through IFeatureToggleModel:
 * program goals, session group goals, measurements and running history.
 */
using System.Diagnostics.Contracts;

using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
    public class FeatureToggleModel : IFeatureToggleModel
    {
        public bool HasProgramGoals { get; }

        public bool HasSessionGroupGoals { get; }

        public bool HasMeasurements { get; }

        public bool ShowRunningHistory { get; }

        public FeatureToggleModel(DBUIFeatureToggle dbuiFeatureToggle)
        {
            // With a null row every flag keeps its default of false, so all toggled features stay
            // off.
            if (dbuiFeatureToggle == null)
                return;

            HasProgramGoals = dbuiFeatureToggle.HasProgramGoals;
            HasSessionGroupGoals = dbuiFeatureToggle.HasSessionGroupGoals;
            HasMeasurements = dbuiFeatureToggle.HasMeasurements;
            ShowRunningHistory = dbuiFeatureToggle.ShowRunningHistory;
        }
    }
}
