/*
 * Standard settings for one Spectro2 profiler check zone. On top of the base check-zone standard,
 * it adds a measurement count that defaults to 3.
 */
namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerSpectro2ProfilerCheckZoneStandard : OrganizerCheckZoneStandard
    {
        public OrganizerSpectro2ProfilerCheckZoneStandard(OrganizerFascade root, OrganizerSpectro2ProfilerCheckZoneSettings parent)
          : base(root, parent)
        {
            this.CountMeasure = this.AddProp<InheritancePropertyInt32>(new InheritancePropertyInt32(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardCount_measure), 3));
        }

        public InheritancePropertyInt32 CountMeasure { get; }
    }
}
