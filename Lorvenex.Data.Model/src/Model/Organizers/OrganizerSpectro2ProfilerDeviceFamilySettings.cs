/*
 * Device-family settings for the Spectro2 profiler. It creates the family-level standard and wraps
 * each check zone in the profiler-specific class. When a check zone is removed, it clears every
 * other zone's PanelMatch link that points to it.
 */
using System.Linq;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerSpectro2ProfilerDeviceFamilySettings : OrganizerDeviceFamilySettings<OrganizerSpectro2ProfilerCheckZoneSettings, OrganizerSpectro2ProfilerDeviceFamilyStandard>
    {
        public OrganizerSpectro2ProfilerDeviceFamilySettings(OrganizerFascade root, OrganizerDevices parent, DeviceFamily family)
          : base(root, parent, family)
        {
            this.Standard = this.Add<OrganizerSpectro2ProfilerDeviceFamilyStandard>(new OrganizerSpectro2ProfilerDeviceFamilyStandard(root, this));
        }

        protected override OrganizerSpectro2ProfilerCheckZoneSettings CreateCheckZoneSetting(
          CheckZoneSettings settings)
        {
            // Passing this family as the parent lets each zone's PanelMatch getter find its
            // siblings through CheckZones.
            return new OrganizerSpectro2ProfilerCheckZoneSettings(this.Root, this, settings);
        }

        protected override void OnCheckZoneRemoving(OrganizerSpectro2ProfilerCheckZoneSettings item)
        {
            base.OnCheckZoneRemoving(item);
            // The comparison goes through the PanelMatch getter, which searches CheckZones. A link
            // is therefore only recognised while the removed item is still in that list. Each
            // matching zone gets PanelMatch set to null, which clears its stored Guid.
            this.CheckZones.Where<OrganizerSpectro2ProfilerCheckZoneSettings>(z => z.PanelMatch == item).ForEach<OrganizerSpectro2ProfilerCheckZoneSettings>(z => z.PanelMatch = null);
        }
    }
}
