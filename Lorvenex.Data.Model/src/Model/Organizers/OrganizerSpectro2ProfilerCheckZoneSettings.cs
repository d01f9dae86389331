/*
 * Wraps one check zone's settings for the Spectro2 profiler family. It adds a per-zone standard
 * and an optional link, PanelMatch, to another check zone of the same family. The link is stored
 * only as a Guid in an inheritable property and is looked up again on every read in the parent
 * family's CheckZones, so it never holds an object reference. The parent family clears these links
 * when the target zone is removed.
 */
using System.Linq;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerSpectro2ProfilerCheckZoneSettings : OrganizerCheckZoneSettings
    {
        public OrganizerSpectro2ProfilerCheckZoneSettings(OrganizerFascade root, OrganizerSpectro2ProfilerDeviceFamilySettings parent)
          : this(root, parent, null)
        {
        }

        public OrganizerSpectro2ProfilerCheckZoneSettings(OrganizerFascade root, OrganizerSpectro2ProfilerDeviceFamilySettings parent, CheckZoneSettings settings)
          : base(root, parent, settings, 0)
        {
            // PanelMatchIntern must be created before Standard is added. Its default is
            // Guid.Empty, which the PanelMatch getter treats the same as having no link.
            this.PanelMatchIntern = this.AddProp<InheritancePropertyGuid>(new InheritancePropertyGuid(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_CheckZonePanelMatch), System.Guid.Empty));
            this.Standard = this.Add<OrganizerSpectro2ProfilerCheckZoneStandard>(new OrganizerSpectro2ProfilerCheckZoneStandard(root, this));
        }

        protected InheritancePropertyGuid PanelMatchIntern { get; }

        public OrganizerSpectro2ProfilerCheckZoneStandard Standard { get; }

        public OrganizerSpectro2ProfilerCheckZoneSettings PanelMatch
        {
            get
            {
                // Returns null if the parent is not this family type, if no current value is set,
                // or if the stored Guid is empty.
                if (!(this.Parent is OrganizerSpectro2ProfilerDeviceFamilySettings parent) || !this.PanelMatchIntern.HasCurrentValue || this.PanelMatchIntern.Value == System.Guid.Empty)
                    return null;
                // If the stored Guid matches no sibling zone, for example after that zone was
                // removed, FirstOrDefault also gives null.
                return parent.CheckZones.FirstOrDefault<OrganizerSpectro2ProfilerCheckZoneSettings>(c => c.CheckZoneSettings.Guid == this.PanelMatchIntern.Value);
            }
            set
            {
                // Null clears the current value instead of writing Guid.Empty. The change
                // notification is raised in both branches.
                if (value == null)
                    this.PanelMatchIntern.ClearCurrent();
                else
                    this.PanelMatchIntern.Value = value.CheckZoneSettings.Guid;
                this.RaisePropertyChanged<OrganizerSpectro2ProfilerCheckZoneSettings>(() => this.PanelMatch);
            }
        }

        protected override bool OnCanMakeDefault(InheritanceProperty property)
        {
            // The panel-match link is never allowed to be made default. Every other property is
            // left to the base rule.
            if (property == this.PanelMatchIntern)
                return false;
            return base.OnCanMakeDefault(property);
        }
    }
}
