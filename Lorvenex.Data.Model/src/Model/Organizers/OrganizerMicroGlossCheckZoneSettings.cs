/*
 * Check zone settings for the micro gloss device family. They add a Group text property and a
 * nested micro gloss standard to the shared check zone settings. Group is reported as not eligible
 * in OnCanMakeDefault, and the base decides for every other property.
 */
using Lorvenex.Data.Model.MicroGloss;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerMicroGlossCheckZoneSettings : OrganizerCheckZoneSettings
    {
        public OrganizerMicroGlossCheckZoneStandard Standard { get; private set; }
        public InheritancePropertyString Group { get; private set; }

        /// <summary>
        /// Chains to the full constructor with null settings.
        /// </summary>
        public OrganizerMicroGlossCheckZoneSettings(OrganizerFascade root, OrganizerMicroGlossDeviceFamilySettings parent)
            : this(root, parent, null)
        {
        }

        public OrganizerMicroGlossCheckZoneSettings(OrganizerFascade root, OrganizerMicroGlossDeviceFamilySettings parent, CheckZoneSettings settings)
            : base(root, parent, settings, -90)
        {
            // Group starts with no value and is registered before Standard.
            Group = AddProp(new InheritancePropertyString(PropertyCollection, new PropertyIdentifier(NumberRange.Id_CheckZoneGroup), null));
            Standard = Add(new OrganizerMicroGlossCheckZoneStandard(root, this));
        }

        protected override bool OnCanMakeDefault(InheritanceProperty property)
        {
            if (property == Group)
            {
                return false;
            }
            return base.OnCanMakeDefault(property);
        }
    }
}
