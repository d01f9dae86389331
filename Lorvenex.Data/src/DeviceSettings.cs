using System;

namespace Lorvenex.Data
{
    /// <summary>
    /// Represents the data for a given device, currently using
    /// this class for the log, but could be expanded upon
    /// for more info
    /// </summary>
    public class DeviceSettings : DataValueCollection
    {
        private bool isEnabled;
        private Guid deviceId;

        /// <summary>
        /// DeviceId is Guid.Empty until set, so an id must be supplied before this refers to a real
        /// device.
        /// </summary>
        public DeviceSettings()
        {
            DeviceId = System.Guid.Empty;
        }

        /// <summary>
        /// IsEnabled starts false, so a new device is not logged until it is switched on.
        /// </summary>
        public DeviceSettings(Guid deviceId)
        {
            DeviceId = deviceId;
        }

        /// <summary>
        /// If true the device should be logged
        /// </summary>
        public bool IsEnabled
        {
            get => isEnabled;
            set => SetProperty(value, out isEnabled);
        }

        /// <summary>
        /// The device ID in question
        /// </summary>
        public Guid DeviceId
        {
            get => deviceId;
            set => SetProperty(value, out deviceId);
        }

    }
}
