/*
 * Reservation states are confirmed, tentative or cancelled; Confirmed is the default zero.
 */
namespace CYRINO.Health.Core.Entity.Net.Edge
{
    public enum EdgeReservationStatus
    {
        Confirmed,
        Tentative,
        Cancelled,
    }
}
