/*
 * Builds the device-family settings layer of the organizer tree, sharing the root's RootCollection
 * as its property collection. The constructor checks each family against
 * DeviceFamily.LicensedFamilies and, only for licensed ones, creates a settings object with the
 * root and this instance as parent, passes it to Add and stores the result. A family that is not
 * licensed leaves its property null, so callers must test for null. DeviceFamilySettings reads
 * Children, filtered to family settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model.Organizers {
	/// <summary>
	/// Organizer settings for all device families
	/// </summary>
	public class OrganizerDevices : InheritanceFascadeBase {
        /// <summary>
        /// Gets the property collection.
        /// </summary>
        /// <value>
        /// The property collection.
        /// </value>
		public InheritancePropertyCollection PropertyCollection { get; protected set; }


		public Organizer CurrentOrganizer { get; private set; }


		public OrganizerBYKmacDeviceFamilySettings LORVENEXMacSettings { get; }

		public OrganizerCloudRunnerDeviceFamilySettings CloudRunnerSettings { get; }

		public OrganizerWaveScanDeviceFamilySettings WaveScanSettings { get; }

		public OrganizerWaveScanDeviceFamilySettings WaveScanTSettings { get; }

		public OrganizerMicroGlossDeviceFamilySettings MicroGlossSettings { get; }

		public OrganizerFilmThicknessDeviceFamilySettings FilmThicknessSettings { get; }

		public OrganizerSpectroGuideDeviceFamilySettings SpectroGuideSettings { get; }
		/// <summary>
		/// Filled in for DeviceFamily.SpectroProfilerFamily when that family is licensed, despite
		/// the property's name.
		/// </summary>
		public OrganizerSpectro2ProfilerDeviceFamilySettings Spectro2ProfilerSettings { get; }

		/// <summary>
		/// Families are passed to Add in the fixed order of the checks below, one call per licensed
		/// family.
		/// </summary>
		public OrganizerDevices(OrganizerFascade root) 
            :base(root) {
            // All families share the root collection of the organizer.
            PropertyCollection = root.RootCollection;
            // Each family's settings exist only when that family is licensed; otherwise the
            // property stays null.
            if (DeviceFamily.LicensedFamilies.Contains(DeviceFamily.BYKmacFamily)) {
                LORVENEXMacSettings = Add(new OrganizerBYKmacDeviceFamilySettings(root, this, DeviceFamily.BYKmacFamily));
            }
            if (DeviceFamily.LicensedFamilies.Contains(DeviceFamily.CloudRunnerFamily)) {
                CloudRunnerSettings = Add(new OrganizerCloudRunnerDeviceFamilySettings(root, this, DeviceFamily.CloudRunnerFamily));
            }

            // WaveScan and WaveScan3 share one settings object, created when either is licensed,
            // while WaveScanT gets its own.
            if (DeviceFamily.LicensedFamilies.Contains(DeviceFamily.WaveScanFamily) ||
                DeviceFamily.LicensedFamilies.Contains(DeviceFamily.WaveScan3Family)) {
                // The array names both families whatever was licensed: with only WaveScan3
                // licensed, this object still covers WaveScanFamily and WaveScan3Family.
                WaveScanSettings = Add(new OrganizerWaveScanDeviceFamilySettings(root, this, new DeviceFamily[] { DeviceFamily.WaveScanFamily, DeviceFamily.WaveScan3Family }));
            }
            if (DeviceFamily.LicensedFamilies.Contains(DeviceFamily.WaveScanTFamily)) {
                // Same settings type as WaveScanSettings but a separate instance, so WaveScanT
                // values are not shared with WaveScan or WaveScan3.
                WaveScanTSettings = Add(new OrganizerWaveScanDeviceFamilySettings(root, this, new DeviceFamily[] { DeviceFamily.WaveScanTFamily }));
            }
            if (DeviceFamily.LicensedFamilies.Contains(DeviceFamily.MicroGlossFamily)) {
                MicroGlossSettings = Add(new OrganizerMicroGlossDeviceFamilySettings(root, this, DeviceFamily.MicroGlossFamily));
            }
            if (DeviceFamily.LicensedFamilies.Contains(DeviceFamily.FilmThicknessFamily)) {
                FilmThicknessSettings = Add(new OrganizerFilmThicknessDeviceFamilySettings(root, this, DeviceFamily.FilmThicknessFamily));
            }
            if (DeviceFamily.LicensedFamilies.Contains(DeviceFamily.SpectroGuideFamily)) {
				SpectroGuideSettings = Add(new OrganizerSpectroGuideDeviceFamilySettings(root, this, DeviceFamily.SpectroGuideFamily));
            }
			if (DeviceFamily.LicensedFamilies.Contains(DeviceFamily.SpectroProfilerFamily)) {
				Spectro2ProfilerSettings = Add(new OrganizerSpectro2ProfilerDeviceFamilySettings(root, this, DeviceFamily.SpectroProfilerFamily));
			}
		}

        public IEnumerable<OrganizerDeviceFamilySettings> DeviceFamilySettings {
            get {
                // OfType skips children of other types and is evaluated lazily, so each
                // enumeration reflects Children at that moment; unlicensed families never appear.
                return Children.OfType<OrganizerDeviceFamilySettings>();
            }
        }
	}
}
