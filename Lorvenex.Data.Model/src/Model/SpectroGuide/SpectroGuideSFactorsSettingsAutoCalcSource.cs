/*
 * Extends the inherited merge of the auto-calc source. After the base merge, a copy of the
 * referenced measurement, if there is one, is added to the standard's first SpectroGuide device
 * family settings. A standard without such settings gets nothing added.
 */
using System.Linq;

namespace Lorvenex.Data.Model.SpectroGuide
{
	public class SpectroGuideSFactorsSettingsAutoCalcSource : SFactorsSettingsAutoCalcSource
	{
		public SpectroGuideSFactorsSettingsAutoCalcSource(StandardFascade root, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection)
			: base(root, parent, propertyCollection)
		{
		}

		internal override void Merge(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
		{
			base.Merge(standard, type, options);

			MeasureValue referenceMeasureValue = GetReferencedMeasureValue();
			if (referenceMeasureValue != null)
			{
				// FirstOrDefault accepts several matching settings and takes the first one.
				DeviceFamilySettings familySettings = standard.Items.OfType<DeviceFamilySettings>().FirstOrDefault(t => t.IsForFamily(DeviceFamily.SpectroGuideFamily.Id));
				if (familySettings == null)
				{
					return;
				}

				familySettings.Items.Add(MeasureValueOperations.Copy(referenceMeasureValue, false));
			}
		}
	}
}
