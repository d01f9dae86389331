using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data
{
    /// <summary>
    /// <para>Represents device group. Usually several device groups match one device type.</para>
    /// <para>In other words - device group is device type that has special range of catalog numbers.</para>
    /// </summary>
    public class DeviceGroup
    {
        public DeviceGroup(Guid id, string name, string description, params int[] catalogNumbers)
        {
            Id = id;
            Name = name;
            Description = description;
            // The array is copied into a new list, so changing the caller's array later does not
            // change the group, and calling with no catalog numbers gives an empty list.
            CatalogNumbers = new List<int>(catalogNumbers);
        }

        /// <summary>
        /// The groups are built here and nowhere else, so every member below is the same instance
        /// for the whole process, and the == checks in this class compare references, not names or
        /// ids.
        /// </summary>
        static DeviceGroup()
        {
            BYKmac12mm = new DeviceGroup(new Guid("{53DADD81-7BC9-41C2-916D-0A10AB076FD0}"), Properties.CommonResources.CaptionBYKmac12Device, "LORVENEX-mac 12mm", 6397);
            BYKmacI12mm = new DeviceGroup(new Guid("{49C0CDF2-AF87-43E8-92E8-47B8F83ED516}"), Properties.CommonResources.CaptionBYKmacI12Device, "LORVENEX-mac i 12mm", 7034, 7045);
            BYKmac23mm = new DeviceGroup(new Guid("{D721B5DF-E95F-463F-A134-AD9A8D0E464A}"), Properties.CommonResources.CaptionBYKmac23Device, "LORVENEX-mac 23mm", 6340, 6362, 6369, 6395, 6910);
            BYKmacI23mm = new DeviceGroup(new Guid("{9FE6492E-F3B7-48B4-9502-5EB5C5A24FA4}"), Properties.CommonResources.CaptionBYKmacI23Device, "LORVENEX-mac i 23mm", 7030, 7032, 7036, 7037, 7039, 7049);
            WaveIIT = new DeviceGroup(new Guid("{3805A398-A363-49E9-9999-562398878F9D}"), Properties.CommonResources.CaptionWaveScanIITDevice, "wave-scan II T", 4852);
            WaveMicroT = new DeviceGroup(new Guid("{6CD44798-2737-46C8-9FA1-D5DD94456375}"), Properties.CommonResources.CaptionWaveScanMicroTDevice, "micro-wave-scan T", 4834);
            Spectro2ProfilerDir45To0 = new DeviceGroup(new Guid("{1B7AFF81-144C-4B91-8292-F494F6853D7A}"), Properties.CommonResources.CaptionSpectroProfiler2Dir45T0Device, "spectro2profiler", 7300);
            Spectro2GuideD8 = new DeviceGroup(new Guid("{2F2BC955-4457-4734-B2CD-C6735DD1ED05}"), Properties.CommonResources.CaptionSpectroGuide2SphereDevice, "spectro2guide d:8°", 7070, 7086);
            Spectro2GuideDir45To0 = new DeviceGroup(new Guid("{049DBCB3-70DF-4EE5-80EF-9361B5C7CE8C}"), Properties.CommonResources.CaptionSpectroGuide2Dir45To0Device, "spectro2guide 45°c:0°", 7075, 7085, 7087);
            // The order of this list is the order in which FromCatalogNumber searches it, so if a
            // catalog number were listed in two groups, the group that comes first here would win.
            Groups = new List<DeviceGroup> {
                BYKmac12mm,
                BYKmacI12mm,
                BYKmac23mm,
                BYKmacI23mm,
                WaveIIT,
                WaveMicroT,
                Spectro2ProfilerDir45To0,
                Spectro2GuideD8,
                Spectro2GuideDir45To0
            };
            // It starts empty and nothing in this class adds to it, so it is never part of Groups
            // or of the lookups here.
            WaveScanFakeGroups = new List<DeviceGroup>();
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public Guid Id { get; }
        /// <summary>
        /// <para>Gets the name.</para>
        /// <para>This will be displayed to user. The name should to be something that user can understand.</para>
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; }
        /// <summary>Gets the description.</summary>
        /// <value>The description.</value>
        public string Description { get; }
        /// <summary>Lists catalog numbers that device group includes.</summary>
        /// <value>The catalog numbers.</value>
        public List<int> CatalogNumbers { get; }

        /// <summary>LORVENEX-mac 23mm aperture</summary>
        /// <value>The by kmac23mm.</value>
        public static DeviceGroup BYKmac23mm { get; }
        /// <summary>LORVENEX-mac i 23mm aperture</summary>
        /// <value>The  by kmac I23mm.</value>
        public static DeviceGroup BYKmacI23mm { get; }
        /// <summary>LORVENEX-mac 12mm aperture</summary>
        /// <value>The by kmac12mm.</value>
        public static DeviceGroup BYKmac12mm { get; }
        /// <summary>LORVENEX-mac i 12mm aperture</summary>
        /// <value>The  by kmac I12mm.</value>
        public static DeviceGroup BYKmacI12mm { get; }
        /// <summary>Wave-scan II T</summary>
        /// <value>The wave i i t.</value>
        public static DeviceGroup WaveIIT { get; }
        /// <summary>Micro-wave-scan T</summary>
        /// <value>The wave micro t.</value>
        public static DeviceGroup WaveMicroT { get; }
        /// <summary>Spectro2profiler dir. measurement</summary>
        /// <value>The spectro2profiler dir45 to0.</value>
        public static DeviceGroup Spectro2ProfilerDir45To0 { get; }
        /// <summary>Spectro2guide sphere measurement</summary>
        /// <value>The spectro2guide d8.</value>
        public static DeviceGroup Spectro2GuideD8 { get; }
        /// <summary>Spectro2guide dir. measurement</summary>
        /// <value>The spectro2guide dir45 to0.</value>
        public static DeviceGroup Spectro2GuideDir45To0 { get; }

        /// <summary>Lists all device groups.</summary>
        /// <value>The groups.</value>
        public static List<DeviceGroup> Groups { get; }

        /// <summary>Wave-scan Fake device groups.</summary>
        /// <value>The wave scan fake groups.</value>
        public static List<DeviceGroup> WaveScanFakeGroups { get; }

        /// <summary>
        /// Gives the display sort key, from 1 for LORVENEX-mac i 23mm up to 8 for spectro2guide
        /// 45°c:0°. Spectro2ProfilerDir45To0, null and any other group all get 0, so they sort
        /// ahead of the numbered groups in ascending order.
        /// </summary>
        static public int GetDeviceGroupOrder(DeviceGroup deviceGroup)
        {
            if (deviceGroup == BYKmacI23mm)
                return 1;
            else if (deviceGroup == BYKmac23mm)
                return 2;
            else if (deviceGroup == BYKmacI12mm)
                return 3;
            else if (deviceGroup == BYKmac12mm)
                return 4;
            else if (deviceGroup == WaveIIT)
                return 5;
            else if (deviceGroup == WaveMicroT)
                return 6;
            else if (deviceGroup == Spectro2GuideD8)
                return 7;
            else if (deviceGroup == Spectro2GuideDir45To0)
                return 8;
            else
                return 0;
        }

        /// <summary>
        /// Returns null when no group lists the number, for example 9999. Callers must check for
        /// null.
        /// </summary>
        public static DeviceGroup FromCatalogNumber(int catalogNumber)
        {
            return Groups.FirstOrDefault(g => g.CatalogNumbers.Contains(catalogNumber));
        }

        /// <summary>
        /// A null, empty, non-numeric or out-of-range string gives null. The text is trimmed first,
        /// so " 7034 " finds LORVENEX-mac i 23mm.
        /// </summary>
        public static DeviceGroup FromCatalogNumber(string catalogNumber)
        {
            if (string.IsNullOrEmpty(catalogNumber))
                return null;
            int num;
            if (!int.TryParse(catalogNumber.Trim(), out num))
                return null;
            return FromCatalogNumber(num);
        }

        /// <summary>
        /// Computed on each call from the fixed table in GetDeviceGroupOrder. It is not stored on
        /// the instance.
        /// </summary>
        public int Order => GetDeviceGroupOrder(this);

        public static bool IsBYKmac(DeviceGroup deviceGroup)
        {
            // The plain and the i variants do not overlap, so a group is never both IsBYKmac and
            // IsBYKmacI.
            return deviceGroup == BYKmac23mm || deviceGroup == BYKmac12mm;
        }

        public static bool IsBYKmacI(DeviceGroup deviceGroup)
        {
            return deviceGroup == BYKmacI23mm || deviceGroup == BYKmacI12mm;
        }

        /// <summary>
        /// A null info gives false. A null Group also gives false, because it matches none of the
        /// static instances.
        /// </summary>
        public static bool IsBYKmac(DeviceInfo deviceInfo)
        {
            if (deviceInfo == null)
                return false;
            return IsBYKmac(deviceInfo.Group);
        }

        public static bool IsBYKmacI(DeviceInfo deviceInfo)
        {
            if (deviceInfo == null)
                return false;
            return IsBYKmacI(deviceInfo.Group);
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Name, Id);
        }
    }
}
