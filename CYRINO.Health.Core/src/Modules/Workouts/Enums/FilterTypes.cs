namespace CYRINO.Health.Core.Modules.Workouts.Enums
{
    /// <summary>
    /// Filter group types as the int that filter models and filter items carry, taken from
    /// WorkoutFilter. The focus filter is the muscle-group one (TargetArea), and it is the filter
    /// that the strength subtype list puts in place before browsing.
    /// </summary>
    public static class FilterTypes
    {
        public const int Focus = (int)WorkoutFilter.TargetArea;

        public const int PredefinedFilter = Focus;

        public const int NoEquipment = (int)WorkoutFilter.NoEquipment;
    }
}
