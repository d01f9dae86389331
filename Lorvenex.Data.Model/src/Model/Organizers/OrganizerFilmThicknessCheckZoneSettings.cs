/*
 * Check zone settings for the film thickness device family. They add a Group text property and a
 * nested film thickness standard to the shared check zone settings. Group is reported as not
 * eligible in OnCanMakeDefault, and every other property defers to the base rule.
 */
using Lorvenex.Data.Model.FilmThickness;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerFilmThicknessCheckZoneSettings : OrganizerCheckZoneSettings
    {
        public OrganizerFilmThicknessCheckZoneStandard Standard { get; private set; }
        public InheritancePropertyString Group { get; private set; }

        /// <summary>
        /// Chains to the full constructor with null settings.
        /// </summary>
        public OrganizerFilmThicknessCheckZoneSettings(OrganizerFascade root, OrganizerFilmThicknessDeviceFamilySettings parent)
            : this(root, parent, null)
        {
        }

        public OrganizerFilmThicknessCheckZoneSettings(OrganizerFascade root, OrganizerFilmThicknessDeviceFamilySettings parent, CheckZoneSettings settings)
            : base(root, parent, settings, -90)
        {
            // Group starts with no value and is registered before Standard.
            Group = AddProp(new InheritancePropertyString(PropertyCollection, new PropertyIdentifier(NumberRange.Id_CheckZoneGroup), null));
            Standard = Add(new OrganizerFilmThicknessCheckZoneStandard(root, this));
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
