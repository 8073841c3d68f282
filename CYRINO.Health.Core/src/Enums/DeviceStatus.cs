namespace CYRINO.Health.Core.Enums
{
    /// <summary>
    /// Connection state of a paired device; the first five values are fixed numbers, and the later
    /// ones continue from 5 to 8 in declaration order.
    /// </summary>
    public enum DeviceStatus
    {
        // Summary:
        //     Device is disconnected. Default state.
        Disconnected = 0,
        //
        // Summary:
        //     Device is performing initial connection establsihment. Initiated either by
        //     kernel while trying to connect paried device or pairing procedure is performed
        //     by user. Messages can't be exchanged while connecting.
        Connecting = 1,
        //
        // Summary:
        //     Device is paired and connected. Messages can be exchanged.
        Connected = 2,
        //
        // Summary:
        //     Device still connected but kernel is in process of disconnecting. Request can't
        //     be executed until kernel is in disconnected state.
        Disconnecting = 3,
        //
        // Summary:
        //     Paired to the device but not connected. Needs reconnect to work.
        PairedNotConnected = 4,
        //
        // Summary:
        //     Device wasn´t fould
        NotFound,
        // Summary:
        //     Device is not supported by Sample Manager
        NotSupported,
        // Summary:
        //      We are not paired to this device
        PairedNotFound,
        // Summary:
        //      Use disconnected this device manualy
        DisconnectedManual,
    }
}
