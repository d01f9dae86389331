/*
 * Bundles a device with its group and family, set only in the constructor; DeviceGroup's mac
 * checks read its Group.
 */
namespace Lorvenex.Data
{
    public class DeviceInfo
    {
        public Device Device { get; private set; }
        public DeviceGroup Group { get; private set; }
        public DeviceFamily Family { get; private set; }

        public DeviceInfo(Device device, DeviceGroup group, DeviceFamily family)
        {
            Device = device;
            Group = group;
            Family = family;
        }
    }
}
