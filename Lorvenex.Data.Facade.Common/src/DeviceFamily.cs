/*
 * Groups the Device catalog into families that carry support flags for standards and organizers.
 * The constructor derives each family's distinct groups and catalog numbers from its devices at
 * construction time. The static constructor builds every family, registers each wave-scan device
 * as a DeviceGroup in DeviceGroup.WaveScanFakeGroups, and fills the Families, DefaultFamilies and
 * LicensedFamilies lists. Static lookups map a catalog number, instrument id, Guid or
 * InstrumentInfo to the first matching family in Families order. LicensedFamilies holds a copy of
 * the default list until InitializeLicensedFamilies replaces it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Lorvenex.Data.Communication;
using Lorvenex.Data.Properties;

namespace Lorvenex.Data
{
    public class DeviceFamily
    {
        public Guid Id { get; }

        public string Name { get; }

        public string Description
        {
            get;
            set;
        }

        public IEnumerable<Device> Devices { get; }

        /// <summary>
        /// The three standards flags and SupportsFullOrganizers stay false unless the static
        /// constructor sets them; only the BYKmac, WaveScan3, SpectroProfiler and SpectroGuide
        /// families set any of them to true.
        /// </summary>
        public bool SupportStandards
        {
            get;
            private set;
        }

        public bool SupportsSpectralStandards
        {
            get;
            private set;
        }
        public bool SupportsOrganizerStandards
        {
            get;
            private set;
        }

        /// <summary>
        /// Snapshot taken in the constructor; a group added to a device afterwards does not appear
        /// here.
        /// </summary>
        public IEnumerable<DeviceGroup> Groups { get; }

        /// <summary>
        /// Snapshot taken in the constructor; a catalog number added to a device's list afterwards
        /// does not appear here or in GetFamilyFromCatalogNumber.
        /// </summary>
        public List<int> CatalogNumbers { get; }

        public static DeviceFamily BYKmacFamily { get; }

        public static DeviceFamily WaveScanFamily { get; }

        public static DeviceFamily WaveScan3Family { get; }

        public static DeviceFamily WaveScanTFamily { get; }

        public static DeviceFamily CloudRunnerFamily { get; }

        public static DeviceFamily HazeGardFamily { get; }

        public static DeviceFamily MicroGlossFamily { get; }

        public static DeviceFamily SpectroGuideFamily { get; }

        public static DeviceFamily FilmThicknessFamily { get; }

        public static DeviceFamily SpectroProfilerFamily { get; }

        public static IEnumerable<DeviceFamily> Families { get; }

        public static IEnumerable<DeviceFamily> DefaultFamilies { get; private set; }

        public static bool LicensedFamiliesInitialized { get; private set; }
        public static IEnumerable<DeviceFamily> LicensedFamilies { get; private set; }

        public static IEnumerable<DeviceFamily> HazeGardFamilies { get; }

        public bool SupportsFullOrganizers
        {
            get;
            private set;
        }

        /// <summary>
        /// Groups skips devices whose Groups is null and drops duplicates by DeviceGroup's default
        /// equality. CatalogNumbers flattens the numbers of all devices, so BYKmacFamily gets 13
        /// from BYKmac plus 6395 from BYKmacColor, 14 in all. The devices list itself is kept by
        /// reference.
        /// </summary>
        public DeviceFamily(Guid id, string name, string description, IList<Device> devices)
        {
            Id = id;
            Name = name;
            Description = description;
            Devices = devices;
            Groups = Devices.Where(d => d.Groups != null).SelectMany(d => d.Groups).Distinct().ToList();
            CatalogNumbers = Devices.SelectMany(d => d.CatalogNumbers).Distinct().ToList();
        }
        /// <summary>
        /// Reading Device.BYKmac and the other devices runs Device's static constructor first, so
        /// every device and its catalog numbers are complete here.
        /// </summary>
        static DeviceFamily()
        {
            BYKmacFamily = new DeviceFamily(new Guid("A2962333-C693-45fa-9EED-D9F14CD223C7"), CommonResources.CaptionBYKmacDeviceFamily, CommonResources.CaptionBYKmacDeviceFamilyDescription,
                    new List<Device> { Device.BYKmac, Device.BYKmacColor });
            BYKmacFamily.SupportStandards = true;
            BYKmacFamily.SupportsOrganizerStandards = true;
            BYKmacFamily.SupportsSpectralStandards = true;

            WaveScanFamily = new DeviceFamily(new Guid("B2962333-C693-45fa-9EED-D9F14CD223C7"), CommonResources.CaptionWaveScanDeviceFamily, CommonResources.CaptionWaveScanDeviceFamilyDescription,
                new List<Device> { Device.WaveDual, Device.WaveII, Device.WaveMicro });

            WaveScan3Family = new DeviceFamily(new Guid("D203F093-9910-4B24-BF1C-7A9689CFFAE9"), CommonResources.CaptionWaveScan3DeviceFamily, CommonResources.CaptionWaveScan3DeviceFamilyDescription,
                new List<Device> { Device.Wave3Dual, Device.Wave3 }) { SupportsFullOrganizers = true, SupportsOrganizerStandards = true, SupportStandards = true };

            WaveScanTFamily = new DeviceFamily(new Guid("8BD90299-9480-45EC-8880-1EA2459A7CC2"), CommonResources.CaptionWaveScanTDeviceFamily, CommonResources.CaptionWaveScanTDeviceFamilyDescription,
                new List<Device> { Device.WaveIIT, Device.WaveMicroT });

            // Covers the seven devices of WaveScanFamily, WaveScan3Family and WaveScanTFamily, so
            // it must run after those three are built. Each added group reuses the device's Id,
            // Name and Description and gets an array copy of its catalog numbers.
            foreach (var d in WaveScanFamily.Devices.Concat(WaveScan3Family.Devices).Concat(WaveScanTFamily.Devices))
            {
                DeviceGroup.WaveScanFakeGroups.Add(new DeviceGroup(d.Id, d.Name, d.Description, d.CatalogNumbers.ToArray()));
            }

            CloudRunnerFamily = new DeviceFamily(new Guid("72CA007A-EF9C-4c4e-9308-63184999E0E6"), CommonResources.CaptionCloudRunnerDeviceFamily, CommonResources.CaptionCloudRunnerDeviceFamilyDescription,
                new List<Device> { Device.CloudRunner });

            HazeGardFamily = new DeviceFamily(new Guid("E7256E9F-3E61-4663-981C-6CB6B78F4F81"), CommonResources.CaptionHazeGardDeviceFamily, CommonResources.CaptionHazeGardDeviceFamilyDescription,
                new List<Device> {  Device.HazeGard });

            MicroGlossFamily = new DeviceFamily(new Guid("422D4FF8-B8D8-4F53-A2C7-537B130780F6"), CommonResources.CaptionMicroGlossDeviceFamily, CommonResources.CaptionMicroGlossDeviceFamilyDescription,
                new List<Device> { Device.MicroGloss });
            // Matches the default of false, leaving SupportStandards off for this family.
            MicroGlossFamily.SupportStandards = false;

            SpectroProfilerFamily = new DeviceFamily(new Guid("80C89696-75DF-4BC8-9C21-B7ACDA7E1143"), CommonResources.CaptionSpectro2ProfilerDeviceFamily, CommonResources.CaptionSpectro2ProfilerDeviceFamilyDescription,
               new List<Device> { Device.Spectro2Profiler });
            SpectroProfilerFamily.SupportStandards = true;
            SpectroProfilerFamily.SupportsOrganizerStandards = true;
            SpectroProfilerFamily.SupportsSpectralStandards = true;
            SpectroProfilerFamily.SupportsFullOrganizers = true;


            SpectroGuideFamily = new DeviceFamily(new Guid("{8C6424E1-DCE4-4862-BEC6-078E1B96A6DF}"), CommonResources.CaptionSpectroGuideDeviceFamily, CommonResources.CaptionSpectroGuideDeviceFamilyDescription,
                new List<Device> { Device.SpectroGuide2Dir45To0,  Device.Spectro2GoDir45To0, Device.SpectroGuide2ProDir45To0, Device.SpectroGuide2Sphere, Device.Spectro2GoSphere });
            SpectroGuideFamily.SupportStandards = true;
            SpectroGuideFamily.SupportsOrganizerStandards = true;
            SpectroGuideFamily.SupportsSpectralStandards = true;
            SpectroGuideFamily.SupportsFullOrganizers = true;


            FilmThicknessFamily = new DeviceFamily(new Guid("{58F90B78-9A1E-4B3E-98B4-37241090A6F2}"), CommonResources.CaptionFilmThicknessDeviceFamily, CommonResources.CaptionFilmThicknessDeviceFamilyDescription,
                new List<Device> { Device.FilmThickness });

            // Families and DefaultFamilies hold the same ten families in the same order but are
            // separate list objects; this order decides which family wins in the lookups below.
            Families = new List<DeviceFamily>
            {
                BYKmacFamily,
                WaveScanFamily,WaveScanTFamily,WaveScan3Family,
                CloudRunnerFamily,HazeGardFamily,MicroGlossFamily,SpectroGuideFamily,FilmThicknessFamily,SpectroProfilerFamily
            };
            DefaultFamilies = new List<DeviceFamily>
            {
                BYKmacFamily,
                WaveScanFamily,WaveScanTFamily,WaveScan3Family,
                CloudRunnerFamily,HazeGardFamily,MicroGlossFamily,SpectroGuideFamily,FilmThicknessFamily,SpectroProfilerFamily
            };

            HazeGardFamilies = new List<DeviceFamily>
            {
                HazeGardFamily
            };

            // ToList gives LicensedFamilies its own copy, so replacing it later leaves
            // DefaultFamilies untouched.
            LicensedFamilies = DefaultFamilies.ToList();
        }

        /// <summary>
        /// Walks families, then each family's devices, then each device's catalog numbers. For the
        /// first match it returns a DeviceInfo holding the device, its group for that number (null
        /// if none) and the family; it returns null when no device lists the number.
        /// </summary>
        public static DeviceInfo GetDeviceInfo(int catalogNumber)
        {
            return Families
                .SelectMany(f => f.Devices, (f, d) => new { d, f })
                .SelectMany(a => a.d.CatalogNumbers, (a, c) => new { a.d, a.f, c })
                .Where(a => a.c == catalogNumber)
                .Select(a => new DeviceInfo(a.d, a.d.GetGroup(catalogNumber), a.f)).FirstOrDefault();
        }

        public static DeviceFamily GetFamilyFromCatalogNumber(int catalogNumber)
        {
            return Families.FirstOrDefault(f => f.CatalogNumbers.Contains(catalogNumber));
        }

        public static DeviceFamily GetFamily(InstrumentInfo instrumentInfo)
        {
            if (instrumentInfo == null)
            {
                return null;
            }

            // The catalog number takes priority; FamilyType is tried as an instrument id only when
            // no family lists the number.
            return GetFamilyFromCatalogNumber(instrumentInfo.CatalogNumber) ?? GetFamilyFromInstId(instrumentInfo.FamilyType);
        }


        /// <summary>
        /// Instrument ids repeat across families: 11 belongs to WaveDual and WaveIIT, and 9 to
        /// WaveMicro and WaveMicroT. Both ids therefore resolve to WaveScanFamily, because it comes
        /// before WaveScanTFamily in Families.
        /// </summary>
        public static DeviceFamily GetFamilyFromInstId(int instId)
        {
            return Families.FirstOrDefault(f => f.Devices.Any(d => d.InstId == instId));
        }

        /// <summary>
        /// Null for null, empty or non-numeric text; otherwise the same as the int overload.
        /// </summary>
        public static DeviceFamily GetFamilyFromCatalogNumber(string catalogNumber)
        {
            if (string.IsNullOrEmpty(catalogNumber))
            {
                return null;
            }
            if (!int.TryParse(catalogNumber, out var intCat))
            {
                return null;
            }
            return GetFamilyFromCatalogNumber(intCat);
        }

        public static DeviceFamily GetFamilyFromGuid(Guid guid)
        {
            return Families.FirstOrDefault(f => f.Id == guid);
        }


        /// <summary>
        /// Stores the given sequence as is, without copying, and marks the licensed list as set; a
        /// later call replaces the list again.
        /// </summary>
        public static void InitializeLicensedFamilies(IEnumerable<DeviceFamily> licensedFamilies)
        {
            LicensedFamiliesInitialized = true;
            LicensedFamilies = licensedFamilies;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} ({1})", new object[]
                {
                    this.Name,
                    this.Id
                });
        }
    }


}
