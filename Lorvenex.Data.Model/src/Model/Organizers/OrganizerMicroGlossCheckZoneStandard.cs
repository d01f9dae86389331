/*
 * Per-check-zone standard for micro gloss, adding only a measurement count that defaults to 10,
 * compared with 1 for film thickness.
 */
namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerMicroGlossCheckZoneStandard : OrganizerCheckZoneStandard
    {
        public InheritancePropertyInt32 CountMeasure { get; private set; }

        public OrganizerMicroGlossCheckZoneStandard(OrganizerFascade root, OrganizerMicroGlossCheckZoneSettings parent)
            : base(root, parent)
        {
            CountMeasure = AddProp(new InheritancePropertyInt32(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardCount_measure), 10));
        }
    }
}
