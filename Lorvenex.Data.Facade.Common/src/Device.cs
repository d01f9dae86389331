/*
 * Defines a fixed catalog of instrument models as shared Device instances. Each carries a Guid, a
 * unique name, a resource caption, a description, an instrument id, an icon file name, an optional
 * list of DeviceGroup entries and the catalog numbers it answers to. The static constructor builds
 * every instance and then the Devices list that the static lookups search in order. Catalog
 * numbers arrive as int or string and map to the first matching device, or within one device to
 * its first matching group. IconUri turns the stored icon file name into a pack URI only when it
 * is first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Properties;
using System.Globalization;


namespace Lorvenex.Data
{
    /// <summary>
    /// Equals and GetHashCode are not overridden, so two Device objects are equal only when they
    /// are the same instance. A Device built with the public constructor never equals a static
    /// instance, even with the same Id, and the lookups here return the static instances.
    /// </summary>
    public class Device
    {
        /// <summary>
        /// File name only, such as "BYKmacIcon.bmp"; IconUri appends it to the Resources folder
        /// path.
        /// </summary>
        private readonly string iconResource;
        /// <summary>
        /// Null until IconUri is first read, then holds the built URI for all later reads.
        /// </summary>
        private Uri iconUri;

        public Guid Id { get; }

        public string UniqueName { get; }

        public string Name { get; }

        public string Description { get; }

        /// <summary>
        /// Not unique across devices: WaveDual and WaveIIT both use 11, WaveMicro and WaveMicroT
        /// use 9, Wave3 and Wave3Dual use 30, and all five spectro2guide/spectro2go models use 25,
        /// so an id alone cannot tell these apart.
        /// </summary>
        public short InstId { get; }

        /// <summary>
        /// Mutable and held by reference: the static constructor appends to MicroGloss's list after
        /// creating it, and GetDeviceForCatalogNumber and DeviceFamily read it with Contains.
        /// </summary>
        public List<int> CatalogNumbers { get; }

        /// <summary>
        /// Null for the nine devices created without groups (WaveDual, WaveII, WaveMicro, Wave3,
        /// Wave3Dual, CloudRunner, HazeGard, MicroGloss, FilmThickness); GetGroup tolerates this.
        /// </summary>
        public List<DeviceGroup> Groups { get; }

        public System.Uri IconUri
        {
            get
            {
                // Builds the URI once; with "WaveScanIIIcon.bmp" stored, the result ends in
                // ".../Resources/WaveScanIIIcon.bmp". Several devices share one file name and so
                // get the same icon.
                if (iconUri == null)
                {
                    iconUri = new Uri("pack://application:,,,/App.SmartChart.Data;Component/Resources/" + iconResource);
                }
                return iconUri;
            }
        }

        /// <summary>
        /// Each static instance is assigned once in the static constructor and appears exactly once
        /// in Devices.
        /// </summary>
        public static Device BYKmac { get; }

        public static Device BYKmacColor { get; }

        public static Device WaveDual { get; }

        public static Device WaveIIT { get; }

        public static Device WaveII { get; }

        public static Device Wave3Dual { get; }

        public static Device Wave3 { get; }

        public static Device WaveMicro { get; }

        public static Device WaveMicroT { get; }

        public static Device MicroGloss { get; }

        public static Device Spectro2Profiler { get; }
        public static Device SpectroGuide2Sphere { get; }
        public static Device SpectroGuide2Dir45To0 { get; }
        public static Device SpectroGuide2ProDir45To0 { get; }
        public static Device Spectro2GoSphere { get; }
        public static Device Spectro2GoDir45To0 { get; }

        public static Device CloudRunner { get; }

        public static Device HazeGard { get; }

        public static Device FilmThickness { get; }

        /// <summary>
        /// Order matters: GetDeviceForCatalogNumber returns the first device in this list whose
        /// numbers contain the requested one.
        /// </summary>
        public static IEnumerable<Device> Devices { get; }

        /// <summary>
        /// Both lists are stored as passed, not copied, so later changes by the caller show through
        /// Groups and CatalogNumbers. Groups may be null, but a null catalogNumbers list would make
        /// GetDeviceForCatalogNumber throw when it reaches that device.
        /// </summary>
        public Device(Guid id, string uniqueName, string name, string description, short instId, string iconResource, List<DeviceGroup> groups, List<int> catalogNumbers)
        {
            Id = id;
            UniqueName = uniqueName;
            Name = name;
            Description = description;
            InstId = instId;
            Groups = groups;
            CatalogNumbers = catalogNumbers;
            this.iconResource = iconResource;
        }

        /// <summary>
        /// Runs once, before the first use of any static member. Every device must be assigned
        /// before the Devices list is built at the end, since the list initializer reads the
        /// properties and would store null for any not yet set.
        /// </summary>
        static Device()
        {
            BYKmac = new Device(new Guid("1FA86D0C-1031-4726-91C0-6D37B3C2E3FE"), "DeviceBYKmac", CommonResources.CaptionBYKmacDevice, "", 12, "BYKmacIcon.bmp",
                    new List<DeviceGroup> { DeviceGroup.BYKmac12mm, DeviceGroup.BYKmacI12mm, DeviceGroup.BYKmac23mm, DeviceGroup.BYKmacI23mm },
                    new List<int>
                        {
                            6397,
                            7034,

                            6340, 6362, 6369, 6910,

                            7030, 7032, 7036, 7037, 7039, 7045, 7049
                        }
                    );

            BYKmacColor = new Device(new Guid("BCCC9A8C-102C-49e1-9725-C7929A5E5B6A"), "DeviceBYKmacColor", CommonResources.CaptionBYKmacColorDevice, "", 12, "BYKmacColorIcon.bmp",
                new List<DeviceGroup> { DeviceGroup.BYKmac23mm },
                new List<int>
                        {
                            6395
                        }
                    );

            WaveDual = new Device(new Guid("ACCC9A8C-002C-69e3-9725-C7929A5E5B6A"), "DeviceWaveDual", CommonResources.CaptionWaveScanDualDevice, "wave-scan dual", 11, "WaveScanDualIcon.bmp", null,
                new List<int>
                        {
                            4249,
                            4840,
                            4848,
                            4849,
                            4850,
                            4869,
                            4874,
                        }
                    );

            WaveIIT = new Device(new Guid("04337899-7149-4C3E-95C5-70A98CD0ED09"), "DeviceWaveDualT", CommonResources.CaptionWaveScanIITDevice, "wave-scan II T", 11, "WaveScanIIIcon.bmp",
                    new List<DeviceGroup> { DeviceGroup.WaveIIT },
                    new List<int>
                        {
                            4852
                        });

            WaveII = new Device(new Guid("ACCC9A8C-022C-49e1-9725-C7929A5E5B6A"), "DeviceWaveII", CommonResources.CaptionWaveScanIIDevice, "wave scan II", 4, "WaveScanIIIcon.bmp", null,
                new List<int>
                        {
                            4846,
                            4822,
                            4856,
                        });

            WaveMicro = new Device(new Guid("ACCC9A8C-002C-59e2-9725-C7929A5E5B6A"), "DeviceWaveMicro", CommonResources.CaptionWaveScanMicroDevice, "micro-wave-scan", 9, "WaveScanMicroIcon.bmp", null,
                new List<int>
                        {
                            4824,
                            4859
                        }
                    );

            WaveMicroT = new Device(new Guid("373D8016-D268-4DD2-AED5-24D6A7C1197C"), "DeviceWaveMicroT", CommonResources.CaptionWaveScanMicroTDevice, "micro-wave-scan T", 9, "WaveScanMicroIcon.bmp",
                    new List<DeviceGroup> { DeviceGroup.WaveMicroT },
                    new List<int>
                        {
                            4834
                        });

            Wave3Dual = new Device(new Guid("{C78DF1FF-A8F4-4544-939B-7A36B76FEEF0}"), "DeviceWave3Dual", CommonResources.CaptionWaveScan3DualDevice, "wave-scan 3 dual", 30, "WaveScanIIIcon.bmp", null,
                 new List<int>
                        {
                            7400,
                            7405,
                            7409,
                            7411,
                            7412,
                            7415

                        }
            );

            Wave3 = new Device(new Guid("{3E3A649F-EE54-49D9-89DF-F20A91BB7BC8}"), "DeviceWave3", CommonResources.CaptionWaveScan3Device, "wave-scan 3", 30, "WaveScanIIIcon.bmp", null,
                    new List<int>
                        {
                            7403,
                            7406,
                            7410,
                            7413,
                            7414,
                            7416,
                            7417
                        });

            CloudRunner = new Device(new Guid("C14E001F-A338-4987-BE33-BBF834AD52D2"), "DeviceNameCloudRunner", CommonResources.CaptionCloudRunnerDevice, "cloud-runner", 13, "CloudRunnerIcon.bmp", null,
                new List<int>
                        {
                            6350
                        }
                    );

            HazeGard = new Device(new Guid("ADD329C7-E105-487F-A8CA-2F956F3809D2"), "DeviceNameHazeGard", CommonResources.CaptionHazeGardDevice, "haze-gard", 23, "HazeGard.bmp", null,
                new List<int>
                        {
                            4775,
                            4797
                        }
                    );

            // MicroGloss starts with an empty list that the two loops below fill.
            MicroGloss = new Device(new Guid("C25EB223-70DC-44EE-8849-DEFED05D1467"), "DeviceNameMicroGlossU", CommonResources.CaptionMicroGlossDevice, "micro-gloss", 17, "HazeGard.bmp", null,
                new List<int>
                        {
                        }
                    );
            // The ranges are inclusive: 4560 to 4572 adds 13 numbers and 4580 to 4592 adds 13
            // more, 26 in all, while 4573 to 4579 stay unassigned.
            for (int i = 4560; i <= 4572; i++)
            {
                MicroGloss.CatalogNumbers.Add(i);
            }
            for (int i = 4580; i <= 4592; i++)
            {
                MicroGloss.CatalogNumbers.Add(i);
            }

            Spectro2Profiler = new Device(new Guid("E7FE5D1A-3B8E-4980-8C1C-24AEEB7DB56A"), "DeviceNameSpectro2Profiler", CommonResources.CaptionSpectro2ProfilerDevice, "Spectro2Profiler", 26, "HazeGard.bmp",
                new List<DeviceGroup>{DeviceGroup.Spectro2ProfilerDir45To0},
                new List<int>
                        {
                            7300
                        }
                    );

            SpectroGuide2Sphere = new Device(new Guid("B6952763-40FC-4083-BA0E-52DE2DB78E14"), "DeviceNameSpectro2GuideSphere", CommonResources.CaptionSpectroGuide2SphereDevice, "spectro2guide d:8°", 25, "HazeGard.bmp",
                new List<DeviceGroup> {DeviceGroup.Spectro2GuideD8},
                new List<int>
                        {
                            7070
                        }
                    );
            SpectroGuide2Dir45To0 = new Device(new Guid("343E4193-8BD5-4931-9621-B66CF7658220"), "DeviceNameSpectro2Guide450", CommonResources.CaptionSpectroGuide2Dir45To0Device, "spectro2guide 45°c:0°", 25, "HazeGard.bmp",
                new List<DeviceGroup> { DeviceGroup.Spectro2GuideDir45To0 },
                new List<int>
                        {
                            7075
                        }
                    );
            SpectroGuide2ProDir45To0 = new Device(new Guid("D9C625C9-641D-4ABE-A775-9E690DBAF5DE"), "DeviceNameSpectro2Guide450Pro", CommonResources.CaptionSpectroGuide2Dir45To0ProDevice, "spectro2guide Pro 45°c:0°", 25, "HazeGard.bmp",
                new List<DeviceGroup> { DeviceGroup.Spectro2GuideDir45To0 },
                new List<int>
                        {
                            7087
                        }
                    );



            Spectro2GoSphere = new Device(new Guid("04B0311D-F2DC-40C1-A9C6-9DCB6AF33246"), "DeviceNameSpectro2GoSphere", CommonResources.CaptionSpectroGuide2GoSphereDevice, "spectro2go d:8°", 25, "HazeGard.bmp",
                new List<DeviceGroup> {DeviceGroup.Spectro2GuideD8},
                new List<int>
                        {
                            7086
                        }
                    );
            Spectro2GoDir45To0 = new Device(new Guid("32D3184B-E97B-4907-94A5-A8A17C974FB0"), "DeviceNameSpectro2Go450", CommonResources.CaptionSpectroGuide2GoDir45To0Device, "spectro2go 45°c:0°", 25, "HazeGard.bmp",
                new List<DeviceGroup> { DeviceGroup.Spectro2GuideDir45To0 },
                new List<int>
                        {
                            7085
                        }
                    );


            FilmThickness = new Device(new Guid("EA86D27C-9B5B-4B2C-8ECA-F97AA5FC8330"), "DeviceNameFilmThickness", CommonResources.CaptionFilmThicknessDevice, "film thickness", 28, "HazeGard.bmp", null,
                new List<int>
                        {
                            3773
                        }
                    );

            // Lists all 19 static devices; a device left out here would never be found by
            // GetDeviceForCatalogNumber.
            Devices = new List<Device>
                {
                    BYKmac, BYKmacColor, WaveDual, WaveII, WaveMicro, Wave3, Wave3Dual, CloudRunner, HazeGard, WaveIIT, WaveMicroT, MicroGloss, SpectroGuide2Sphere,
                    FilmThickness, Spectro2Profiler, SpectroGuide2Dir45To0, SpectroGuide2ProDir45To0, Spectro2GoSphere, Spectro2GoDir45To0
                };

        }

        /// <summary>
        /// Returns the first group whose CatalogNumbers contain the number, or null when the device
        /// has no groups or none matches; WaveDual, for example, always yields null because its
        /// Groups is null.
        /// </summary>
        public DeviceGroup GetGroup(int catalogNumber)
        {
            return Groups?.FirstOrDefault(g => g.CatalogNumbers.Contains(catalogNumber));
        }

        /// <summary>
        /// Both null or empty count as equal, and exactly one empty counts as different. Otherwise
        /// both are trimmed and compared ignoring case under invariant culture, so " ab12 " matches
        /// "AB12". Whitespace-only text is not empty here: "  " against "" returns false, while "
        /// " against " " trims to two empty strings and returns true.
        /// </summary>
        public static bool IsSameSerialNumber(string serial1, string serial2)
        {
            if (string.IsNullOrEmpty(serial1) && string.IsNullOrEmpty(serial2))
            {
                return true;
            }
            if (string.IsNullOrEmpty(serial1) || string.IsNullOrEmpty(serial2))
            {
                return false;
            }
            var s1 = serial1.Trim();
            var s2 = serial2.Trim();
            return string.Equals(s1, s2, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Linear search through Devices in list order; returns null when no device lists the
        /// number.
        /// </summary>
        public static Device GetDeviceForCatalogNumber(int catalogNumber)
        {
            return Devices.FirstOrDefault(d => d.CatalogNumbers.Contains(catalogNumber));
        }

        /// <summary>
        /// Returns null for null, empty or non-numeric text and for values outside int range.
        /// int.TryParse with its default style accepts surrounding whitespace and a leading sign,
        /// so " 7070 " finds SpectroGuide2Sphere.
        /// </summary>
        public static Device GetDeviceForCatalogNumber(string catalogNumber)
        {
            if (string.IsNullOrEmpty(catalogNumber))
            {
                return null;
            }
            if (!int.TryParse(catalogNumber, out var intCat))
            {
                return null;
            }
            return GetDeviceForCatalogNumber(intCat);
        }

        /// <summary>
        /// Returns 0 for null or empty input, and also for text like "abc" or a number beyond int
        /// range, since TryParse sets its out value to 0 on failure; " 4852 " gives 4852. Callers
        /// cannot tell a real 0 from a failed parse.
        /// </summary>
        public static int ConvertCatalogNumber(string catalog)
        {
            if (string.IsNullOrEmpty(catalog))
            {
                return 0;
            }

            int.TryParse(catalog.Trim(), out var catalogNr);
            return catalogNr;
        }

        /// <summary>
        /// Formats as "Name (Id)" with invariant culture, the Guid in its default hyphenated form.
        /// </summary>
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
