/*
 * Two parent sources; Goal is zero, so an unset non-nullable value reads as Goal.
 */
namespace CYRINO.GoalService.Dto.Enums
{
    public enum ParentGoalSource
    {
        Goal = 0,
        UserGoal = 1
    }
}
