/*
 * Turns a DeviceStatus into the short pairing text shown for a device. Both disconnected variants
 * share one label, and any status without a case throws instead of returning text.
 */
using System;

namespace CYRINO.Health.Core.Enums
{
    public static class DeviceStatusExtensions
    {
        public static string DisplayStatus(this DeviceStatus status)
        {
            switch (status)
            {
                case DeviceStatus.Connected:
                    return "Paired";
                // Disconnected and DisconnectedManual fall through to the same text, so the label
                // cannot tell a manual disconnect from any other.
                case DeviceStatus.Disconnected:
                case DeviceStatus.DisconnectedManual:
                    return "Not Paired";
                case DeviceStatus.Connecting:
                    return "Pairing...";
                case DeviceStatus.Disconnecting:
                    return "Disconnecting";
                case DeviceStatus.PairedNotConnected:
                    return "Previously connected";
                case DeviceStatus.PairedNotFound:
                    return "Saved, not found";
                case DeviceStatus.NotFound:
                    return "Not found, please rescan.";
                case DeviceStatus.NotSupported:
                    return "This device is not supported.";
                // An unmapped status throws NotSupportedException, so callers must handle enum
                // members added later.
                default:
                    throw new NotSupportedException("This status is not supported");
            }
        }
    }
}
