/*
 * Four on/off switches for program screen sections, all of which start false on a new instance.
 */
namespace CYRINO.ProgramService.Dto
{
    public class UIFeatureToggle
    {
        public bool HasProgramGoals { get; set; }
        public bool HasSessionGroupGoals { get; set; }
        public bool HasMeasurements { get; set; }
        public bool ShowRunningHistory { get; set; }
    }
}
