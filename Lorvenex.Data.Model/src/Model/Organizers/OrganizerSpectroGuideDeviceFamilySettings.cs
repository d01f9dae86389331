/*
 * Holds the SpectroGuide device family's settings and adds the family standard as a child when
 * constructed. CreateCheckZoneSetting wraps stored zone settings in SpectroGuide zone organizers,
 * and OnCheckZoneRemoving drops sibling panel-match links to a zone being removed.
 */
using System.Linq;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerSpectroGuideDeviceFamilySettings : OrganizerDeviceFamilySettings<OrganizerSpectroGuideCheckZoneSettings, OrganizerSpectroGuideDeviceFamilyStandard>
    {
        public OrganizerSpectroGuideDeviceFamilySettings(OrganizerFascade root, OrganizerDevices parent, DeviceFamily family)
          : base(root, parent, family)
        {
            this.Standard = this.Add<OrganizerSpectroGuideDeviceFamilyStandard>(new OrganizerSpectroGuideDeviceFamilyStandard(root, this));
        }

        protected override OrganizerSpectroGuideCheckZoneSettings CreateCheckZoneSetting(
          CheckZoneSettings settings)
        {
            // Passing this family as parent is what lets the zone's PanelMatch getter resolve its
            // Guid against these CheckZones; a parent of any other type makes it return null.
            return new OrganizerSpectroGuideCheckZoneSettings(this.Root, this, settings);
        }

        protected override void OnCheckZoneRemoving(OrganizerSpectroGuideCheckZoneSettings item)
        {
            base.OnCheckZoneRemoving(item);
            // Links to the zone being removed are cleared after the base handler, so no zone is
            // left naming a missing one.
            this.CheckZones.Where<OrganizerSpectroGuideCheckZoneSettings>(z => z.PanelMatch == item).ForEach<OrganizerSpectroGuideCheckZoneSettings>(z => z.PanelMatch = null);
        }
    }
}
