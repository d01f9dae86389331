/*
 * Per-check-zone standard for film thickness. It adds a measurement count that defaults to 1 and a
 * thickness mode enum that defaults to Auto, both stored in the inherited PropertyCollection.
 */
namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerFilmThicknessCheckZoneStandard : OrganizerCheckZoneStandard
    {
        public InheritancePropertyInt32 CountMeasure { get; }
        public InheritancePropertyEnum ThicknessMode { get; }

        public OrganizerFilmThicknessCheckZoneStandard(OrganizerFascade root, OrganizerFilmThicknessCheckZoneSettings parent)
            : base(root, parent)
        {
            CountMeasure = AddProp(new InheritancePropertyInt32(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardCount_measure), 1));
            // Uses the same identifier as the ThicknessMode of the micro gloss family standard.
            ThicknessMode = AddProp(new InheritancePropertyEnum(PropertyCollection, new PropertyIdentifier(NumberRange.Id_OrganizerMicroGlossScaleThicknessMode), ThicknessModeEnum.Instance, ThicknessModeEnum.Auto));
        }
    }
}
