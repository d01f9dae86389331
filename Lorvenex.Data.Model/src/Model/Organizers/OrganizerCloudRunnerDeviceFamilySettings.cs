/*
 * Device family settings for a single family. The base constructor builds check zones through
 * CreateCheckZoneSetting, and afterwards this constructor adds the family standard.
 */
namespace Lorvenex.Data.Model.Organizers {
    public class OrganizerCloudRunnerDeviceFamilySettings : OrganizerDeviceFamilySettings<OrganizerCloudRunnerCheckZoneSettings,OrganizerCloudRunnerDeviceFamilyStandard> {
        public OrganizerCloudRunnerDeviceFamilySettings(OrganizerFascade root, OrganizerDevices parent, DeviceFamily family)
            : base(root, parent,family) {
            Standard = Add(new OrganizerCloudRunnerDeviceFamilyStandard(root, this));
		}

        /// <summary>
        /// This is called from the base constructor before Standard is set, so it may only rely on
        /// Root, which is assigned earlier.
        /// </summary>
        protected override OrganizerCloudRunnerCheckZoneSettings CreateCheckZoneSetting(CheckZoneSettings settings) {
            return new OrganizerCloudRunnerCheckZoneSettings(Root, this, settings);
        }
    }
}
