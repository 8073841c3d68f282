/*
 * Which club list screen applies; None is the default zero.
 */
namespace CYRINO.Health.Core.Enums
{
    public enum LocationScreen
    {
        None,
        ViewAllClubs,
        ViewClubsNearby
    }
}
