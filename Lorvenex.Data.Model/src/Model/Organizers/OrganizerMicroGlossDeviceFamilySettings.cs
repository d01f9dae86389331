/*
 * Device family settings for micro gloss. After the generic base is built, the constructor adds
 * the family-level standard. The CreateCheckZoneSetting override gives the base micro gloss check
 * zone settings bound to this root and family.
 */
namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerMicroGlossDeviceFamilySettings : OrganizerDeviceFamilySettings<OrganizerMicroGlossCheckZoneSettings, OrganizerMicroGlossDeviceFamilyStandard>
    {
        public OrganizerMicroGlossDeviceFamilySettings(OrganizerFascade root, OrganizerDevices parent, DeviceFamily family)
            : base(root, parent, family)
        {
            Standard = Add(new OrganizerMicroGlossDeviceFamilyStandard(root, this));
        }

        protected override OrganizerMicroGlossCheckZoneSettings CreateCheckZoneSetting(CheckZoneSettings settings)
        {
            return new OrganizerMicroGlossCheckZoneSettings(Root, this, settings);
        }
    }
}
