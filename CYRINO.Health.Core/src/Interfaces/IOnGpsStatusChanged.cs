/*
 * Callback contract for receiving a GpsStatus value when it changes.
 */
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Interfaces
{
    public interface IOnGpsStatusChanged
    {
        void OnGpsStatusChanged(GpsStatus status);
    }
}
