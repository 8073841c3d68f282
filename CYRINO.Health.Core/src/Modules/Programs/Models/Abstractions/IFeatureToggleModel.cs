/*
 * Read-only flags for program goals, session group goals and measurements.
 */
namespace CYRINO.Health.Core.Modules.Programs.Models.Abstractions
{
	public interface IFeatureToggleModel
	{
		bool HasProgramGoals { get; }
		bool HasSessionGroupGoals { get; }
		bool HasMeasurements { get; }
	}
}
