namespace Lorvenex.Instruments.Pelt.DeviceService.Events
{
    /// <summary>
    /// Indicates the reason for the event that was occurred in the device service
    /// and sended to the registered event handlers.
    /// </summary>
    public enum DeviceServiceEventReason
    {
        /// <summary>
        /// The call signals that a new device was found.
        /// </summary>
        DeviceFound = 1,

        /// <summary>
        /// The call signals that a device was lost.
        /// </summary>
        DeviceRemoved,

        /// <summary>
        /// Indicates that the call signals, if the device is online again.
        /// </summary>
        DeviceOnline = 3
    }
}
