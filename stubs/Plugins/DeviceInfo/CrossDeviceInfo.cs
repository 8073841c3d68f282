// Stands in for Plugin.DeviceInfo: the host machine's name and operating system version.
using System;

namespace Plugin.DeviceInfo.Abstractions
{
    public interface IDeviceInfo
    {
        string Model { get; }
        string Version { get; }
    }
}

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static Abstractions.IDeviceInfo Current { get; } = new HostDeviceInfo();

        class HostDeviceInfo : Abstractions.IDeviceInfo
        {
            public string Model => Environment.MachineName;
            public string Version => Environment.OSVersion.Version.ToString();
        }
    }
}
