using System.Diagnostics.CodeAnalysis;
using System.Net;

namespace Lorvenex.Instruments.Pelt.DeviceService
{
    /// <summary>
    /// Provides properties that describe a Wv3 device.
    /// </summary>
    public interface IDeviceInfo
    {
        /// <summary>
        /// Gets the full qualified name of the device.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Nuget distributed APIs may not be changed.")]
        string DeviceName { get; }

        /// <summary>
        /// Gets the Name of the device.
        /// <para>
        /// This is the same value as <see cref="LorvenexInfo.Name"/>
        /// </para>
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the serial number of the device.
        /// </summary>
        string SerialNo { get; }
        /// <summary>
        /// Gets the catalog number of the device.
        /// </summary>
        string CatalogNo { get; }

        /// <summary>
        /// Gets the firmware version of the device.
        /// </summary>
        string FirmwareVersion { get; }

        /// <summary>
        /// Gets the instrument type.
        /// </summary>
        short InstType { get; }


        /// <summary>
        /// Gets the IP-Address of the device.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming",  Justification = "Nuget distributed APIs may not be changed.")]
        IPAddress IpAddress { get; }
    }
}
