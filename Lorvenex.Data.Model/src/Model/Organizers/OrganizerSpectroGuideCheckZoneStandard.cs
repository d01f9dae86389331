/*
 * Standard settings for one SpectroGuide check zone. It extends the base check-zone standard with
 * an inheritable measurement count whose default is 3.
 */
namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerSpectroGuideCheckZoneStandard : OrganizerCheckZoneStandard
    {
        public OrganizerSpectroGuideCheckZoneStandard(OrganizerFascade root, OrganizerSpectroGuideCheckZoneSettings parent)
          : base(root, parent)
        {
            this.CountMeasure = this.AddProp<InheritancePropertyInt32>(new InheritancePropertyInt32(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardCount_measure), 3));
        }

        public InheritancePropertyInt32 CountMeasure { get; }
    }
}
