/*
 * Enabled or disabled state stored in a single byte; Enabled is zero.
 */
namespace CYRINO.Health.Core.Enums
{
    public enum GpsStatus : byte { Enabled, Disabled }
}
