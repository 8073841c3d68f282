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
        BehaviorGoalTracking = 3,
        // The app sends its own goals as Internal and lists them under target system 3.
        Internal = 3,
        Core = 4
    }
}
