namespace CYRINO.Health.Core.Services
{
    /// <summary>
    /// Internal list of API call kinds, eleven values numbered in order from LoginManual (0). Code
    /// outside this assembly cannot use it.
    /// </summary>
    internal enum ApiType
    {
        LoginManual,
        LoginCard,
        GetUserInfo,
        GetAllClubs,
        GetClasses,
        GetInstructorClasses,
        GetClassType,
        GetMedia,
        GetClassDescription,
        LocalNotifications,
        GetExercises
    }
}
