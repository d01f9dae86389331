/*
 * Wraps one check zone's settings for the SpectroGuide family. It adds a per-zone standard and an
 * optional PanelMatch link to a sibling check zone. The link is kept as a Guid in an inheritable
 * property and is resolved on each read against the parent family's CheckZones, so the link
 * becomes null once no sibling carries that Guid.
 */
using System.Linq;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerSpectroGuideCheckZoneSettings : OrganizerCheckZoneSettings
    {
        public OrganizerSpectroGuideCheckZoneSettings(OrganizerFascade root, OrganizerSpectroGuideDeviceFamilySettings parent)
          : this(root, parent, null)
        {
        }

        public OrganizerSpectroGuideCheckZoneSettings(OrganizerFascade root, OrganizerSpectroGuideDeviceFamilySettings parent, CheckZoneSettings settings)
          : base(root, parent, settings, 0)
        {
            // PanelMatchIntern starts at Guid.Empty, which reads back as no link. It is added
            // before the zone standard.
            this.PanelMatchIntern = this.AddProp<InheritancePropertyGuid>(new InheritancePropertyGuid(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_CheckZonePanelMatch), System.Guid.Empty));
            this.Standard = this.Add<OrganizerSpectroGuideCheckZoneStandard>(new OrganizerSpectroGuideCheckZoneStandard(root, this));
        }

        protected InheritancePropertyGuid PanelMatchIntern { get; }

        public OrganizerSpectroGuideCheckZoneStandard Standard { get; }

        public OrganizerSpectroGuideCheckZoneSettings PanelMatch
        {
            get
            {
                // The getter yields null if the parent is not a SpectroGuide family, if no current
                // value is set, or if the stored Guid is empty.
                if (!(this.Parent is OrganizerSpectroGuideDeviceFamilySettings parent) || !this.PanelMatchIntern.HasCurrentValue || this.PanelMatchIntern.Value == System.Guid.Empty)
                    return null;
                return parent.CheckZones.FirstOrDefault<OrganizerSpectroGuideCheckZoneSettings>(c => c.CheckZoneSettings.Guid == this.PanelMatchIntern.Value);
            }
            set
            {
                // Setting null clears the current value. Setting a zone stores its Guid. If that
                // zone's Guid were Guid.Empty, the getter would then still return null.
                if (value == null)
                    this.PanelMatchIntern.ClearCurrent();
                else
                    this.PanelMatchIntern.Value = value.CheckZoneSettings.Guid;
                this.RaisePropertyChanged<OrganizerSpectroGuideCheckZoneSettings>(() => this.PanelMatch);
            }
        }

        protected override bool OnCanMakeDefault(InheritanceProperty property)
        {
            // The link is never made default. Other properties follow the base rule.
            if (property == this.PanelMatchIntern)
                return false;
            return base.OnCanMakeDefault(property);
        }
    }
}
