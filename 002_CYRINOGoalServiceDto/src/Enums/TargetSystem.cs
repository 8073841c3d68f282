namespace CYRINO.GoalService.Dto.Enums
{
    /// <summary>
    /// Area a goal set or user goal is for; 0 is the default.
    /// </summary>
    public enum TargetSystem
    {
        General = 0,
        Programs = 1,
        SessionGroups = 2,
        BehaviorGoalTracking = 3
    }
}
