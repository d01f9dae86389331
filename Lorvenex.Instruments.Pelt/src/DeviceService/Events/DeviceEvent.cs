/*
 * Event data that carries the device info for the DeviceFound and DeviceRemoved notifications.
 */
using System;

namespace Lorvenex.Instruments.Pelt.DeviceService.Events
{
    public class DeviceEvent : EventArgs
    {
        public DeviceEvent(IDeviceInfo deviceInfo)
        {
            DeviceInfo = deviceInfo;
        }

        public IDeviceInfo DeviceInfo { get; set; }
    }
}
