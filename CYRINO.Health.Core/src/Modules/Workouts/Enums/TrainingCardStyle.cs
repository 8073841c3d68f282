
/*
 * Sets the training card style. WithImage is value 0, so it is the default, and WithoutImage is 1.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Enums
{
    public enum TrainingCardStyle
    {
        WithImage,
        WithoutImage,
    }
}
