/*
 * Defines effect scale settings that carry a pass/fail switch and notify their EffectSettings
 * parent when their enabled state changes. A graininess variant adds a symmetric limit and a
 * weighting value.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
	public class EffectGraininessSettings : EffectScaleSettings
	{
		public InheritancePropertyScaleTolerance Limit { get; private set; }
		public InheritancePropertyFloat WeightedBy { get; private set; }

		public EffectGraininessSettings(EffectSettings parent, NumberRange.NumberRangeId id)
						: base(parent.StandardFascade, parent, parent.StandardFascade.RootCollection, new PropertyCollectionIdentifier(id))
		{
			// The caption comes from the number range id passed in, which also identifies the
			// property collection.
			this.Caption = id.Caption;
			// The default graininess limit warns at 0.8 and fails at 1.0, using upper limits only.
			var tolerance = new ScaleTolerance() { MaxFailed = 1.0f, MaxWarning = 0.8f, IsSymmetric = true, Mode = ScaleToleranceMode.Symmetric };
			Limit = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_EffectGraininessLimit), tolerance));
			WeightedBy = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_EffectGraininessWeightedBy), 1.0f));
		}
	}

	public class EffectScaleSettings : ScaleSettingsFascade
	{
		public InheritancePropertyBool PassFail { get; private set; }

		public EffectScaleSettings(StandardFascade root, EffectSettings parent, InheritancePropertyCollection parentCollection, PropertyCollectionIdentifier identifier)
						: base(root, parent, parentCollection, identifier)
		{

			PassFail = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ScalePassFail), true));
		}
		protected override void OnIsEnabledChanged()
		{
            base.OnIsEnabledChanged();

            var parent = this.Parent as EffectSettings;
			// The parent is told after the base handling, and only when it is an EffectSettings.
			if(parent != null)
            {
				parent.OnChildrenIsEnabledChanged(this);
			}
        }
	}
}
