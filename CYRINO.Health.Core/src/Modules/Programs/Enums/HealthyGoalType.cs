/*
 * Goal type codes with explicit values, so reordering the members does not change them.
 */
namespace CYRINO.Health.Core.Modules.Programs.Enums
{
    public enum HealthyGoalType
    {
        Program = 7,
        SessionGroup = 9
    }
}
