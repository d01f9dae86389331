/*
 * Extends the check zone standard with two integer properties on the inherited property
 * collection. Scan length defaults to 75 and measure count defaults to 10.
 */
namespace Lorvenex.Data.Model.Organizers {
	public class OrganizerCloudRunnerCheckZoneStandard : OrganizerCheckZoneStandard {
		public InheritancePropertyInt32 ScanLength { get; }

		public InheritancePropertyInt32 CountMeasure { get; }

		public OrganizerCloudRunnerCheckZoneStandard(OrganizerFascade root, OrganizerCloudRunnerCheckZoneSettings parent)
			: base(root, parent) {
			ScanLength = AddProp(new InheritancePropertyInt32(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardScanLength), 75));
			CountMeasure = AddProp(new InheritancePropertyInt32(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardCount_measure), 10));
		}
	}
}
