/*
 * Holds one device service for the whole process, created the first time the class is used; the
 * settable property allows another IDeviceService to be put in its place.
 */
namespace Lorvenex.Instruments.Pelt.DeviceService
{
    internal static class DeviceServiceRegistration
    {
        static DeviceServiceRegistration()
        {
            DeviceService = new DeviceService();
        }

        public static IDeviceService DeviceService { get; set; }
    }
}
