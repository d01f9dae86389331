/*
 * Holds the three per-angle scale tolerance properties (Angle15, Angle45, Angle60) for one
 * tolerance group under a CloudRunnerScaleSettings parent, each seeded from the parent's default
 * for that angle using DefaultToleranceType.Data. BeginEdit and EndEdit bracket an edit: BeginEdit
 * reassigns each valued property's fields, and EndEdit raises a change on every scale tolerance
 * property. An angle property may be merged only when it holds a value, and no angle property can
 * be made a default. GetScaleTolerance maps a ScaleAngle to its property.
 */
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.CloudRunner
{
	public class CloudRunnerScaleGroupSettings : ToleranceScaleGroupSettingsFascade
	{
		public InheritancePropertyScaleTolerance Angle15 { get; private set; }

		public InheritancePropertyScaleTolerance Angle45 { get; private set; }

		public InheritancePropertyScaleTolerance Angle60 { get; private set; }

		public CloudRunnerScaleGroupSettings(CloudRunnerScaleSettings parent, ToleranceGroup toleranceGroup) : base(parent, toleranceGroup)
		{
			// The int passed to GetDefaultTolerance is the angle itself (15, 45 or 60); with the
			// Data type, the CloudRunner subclasses make the limits NaN rather than 0.
			this.Angle15 = this.AddProp(new InheritancePropertyScaleTolerance(this.PropertyCollection,
				new PropertyIdentifier(Data.NumberRange.Id_CloudRunnerScaleGroupAngle15), parent.GetDefaultTolerance(15, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data), true, true, true, true, false));
			this.Angle45 = this.AddProp(new InheritancePropertyScaleTolerance(this.PropertyCollection,
				new PropertyIdentifier(Data.NumberRange.Id_CloudRunnerScaleGroupAngle45), parent.GetDefaultTolerance(45, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data), true, true, true, true, false));
			this.Angle60 = this.AddProp(new InheritancePropertyScaleTolerance(this.PropertyCollection,
				new PropertyIdentifier(Data.NumberRange.Id_CloudRunnerScaleGroupAngle60), parent.GetDefaultTolerance(60, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data), true, true, true, true, false));
		}

		internal override void BeginEdit()
		{
			// Only properties of type InheritancePropertyScaleTolerance are touched; any other
			// property in Properties is skipped.
			foreach (var property in this.Properties.OfType<InheritancePropertyScaleTolerance>())
			{
				// Properties without a value are left untouched here.
				if (property.HasValue)
				{
					// Each field is read and assigned back through its own setter, in this order:
					// Target, the Max limits, symmetry (via SetIsSymmetric with false), the Min
					// limits, then Mode.
					property.Target = property.Target;
					property.MaxFailed = property.MaxFailed;
					property.MaxWarning = property.MaxWarning;
					property.SetIsSymmetric(property.IsSymmetric, false);
					property.MinFailed = property.MinFailed;
					property.MinWarning = property.MinWarning;
					property.Mode = property.Mode;
				}
			}
			
		}

		internal override void EndEdit()
		{
			// Unlike BeginEdit, this notifies every scale tolerance property, including those that
			// have no value.
			foreach (var property in this.Properties.OfType<InheritancePropertyScaleTolerance>())
			{
				property.RaisePropertyChanged();
			}
		}

		protected override bool OnCanMergeProperty(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options, InheritanceProperty property)
		{
			// Reference comparison identifies which angle property is being asked about; any other
			// property falls through to the base rule.
			if (this.Angle15 == property)
			{
				return this.Angle15.HasValue;
			}
			if (this.Angle45 == property)
			{
				return this.Angle45.HasValue;
			}
			if (this.Angle60 == property)
			{
				return this.Angle60.HasValue;
			}
			return base.OnCanMergeProperty(standard, type, options, property);
		}

		protected override bool OnCanMakeDefault(InheritanceProperty property)
		{
			if (!base.OnCanMakeDefault(property))
			{
				return false;
			}
			// Angle properties are refused even when the base check allows them.
			if (property == this.Angle15 || property == this.Angle45 || property == this.Angle60)
			{
				return false;
			}
			return true;
		}

		public InheritancePropertyScaleTolerance GetScaleTolerance(ScaleAngle angle)
		{
			switch (angle)
			{
				case ScaleAngle.Angle15:
					return this.Angle15;
				case ScaleAngle.Angle45:
					return this.Angle45;
				case ScaleAngle.Angle60:
					return this.Angle60;
			}
			// Any ScaleAngle value other than the three handled cases throws.
			throw new System.ArgumentOutOfRangeException(nameof(angle), angle, null);
		}
	}
}
