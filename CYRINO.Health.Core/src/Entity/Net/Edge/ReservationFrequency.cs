/*
 * How often a reservation repeats: daily, weekly or monthly.
 */
namespace CYRINO.Health.Core.Entity.Net.Edge
{
    public enum ReservationFrequency
    {
        Daily,
        Weekly,
        Monthly
    }
}
