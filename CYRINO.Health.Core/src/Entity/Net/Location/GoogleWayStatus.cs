/*
 * Result statuses whose upper-case names, such as OVER_QUERY_LIMIT, match ToString and Enum.Parse
 * exactly.
 */
namespace CYRINO.Health.Core.Entity.Net.Location
{
    public enum GoogleWayStatus
    {
        OK, OVER_QUERY_LIMIT,ZERO_RESULTS, NOT_FOUND
    }
}
