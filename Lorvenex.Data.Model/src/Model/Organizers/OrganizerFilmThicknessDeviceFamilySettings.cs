/*
 * Device family settings for film thickness. After the generic base is built, the constructor adds
 * the family-level standard. The CreateCheckZoneSetting override gives the base film thickness
 * check zone settings bound to the same root and to this family.
 */
namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerFilmThicknessDeviceFamilySettings : OrganizerDeviceFamilySettings<OrganizerFilmThicknessCheckZoneSettings, OrganizerFilmThicknessDeviceFamilyStandard>
    {
        public OrganizerFilmThicknessDeviceFamilySettings(OrganizerFascade root, OrganizerDevices parent, DeviceFamily family)
            : base(root, parent, family)
        {
            Standard = Add(new OrganizerFilmThicknessDeviceFamilyStandard(root, this));
        }

        protected override OrganizerFilmThicknessCheckZoneSettings CreateCheckZoneSetting(CheckZoneSettings settings)
        {
            return new OrganizerFilmThicknessCheckZoneSettings(Root, this, settings);
        }
    }
}
