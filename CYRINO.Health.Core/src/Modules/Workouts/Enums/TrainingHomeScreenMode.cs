/*
 * Sets the training home screen mode. Both is value 0 and so the default; the others are Strength
 * and HeartRate.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Enums
{
    public enum TrainingHomeScreenMode
    {
        Both,
        Strength,
        HeartRate
    }
}
