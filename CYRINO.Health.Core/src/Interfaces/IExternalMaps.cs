/*
 * Abstracts handing a coordinate pair and an address to an external map.
 */
namespace CYRINO.Health.Core.Interfaces
{
    public interface IExternalMaps
    {
        void OpenMap(double latitude, double longitude, string address);
    }
}
