/*
 * Builds the per-angle tolerance properties for the 2000 colour-difference variant. Default
 * ScaleTolerance values are prepared for dE, dL, dC and dH, wrapped in sync property types and
 * registered through AddProp, and a Sigma float property is added next to them. The dE default is
 * one-sided and carries a target, while the other three are symmetric. MakeStandardForGroup
 * extends the base behaviour by clearing that dE target once the parameter set belongs to a group
 * standard.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaE2000ParameterSet : SpectroGuideDeltaEColorParameterSet
    {
        public SpectroGuideDeltaE2000ParameterSet(StandardFascade standardFascade, SpectroGuideDeltaE2000Settings parent, InheritancePropertyCollection propertyCollection, int angle)
            : base(standardFascade, parent, propertyCollection, angle)
        {
            // The dE default is asymmetric, with a warning limit of 0.7 below a failure limit of
            // 1.0; MakeStandardForGroup later removes its target.
            var tolDE = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.AL,
                IsSymmetric = false,
                MaxFailed = 1.0f,
                MaxWarning = 0.7f,
                Target = 1.0f   //Nominal
            };

            // dL, dC and dH get three separately built objects with identical values: symmetric,
            // absolute, Factor 1.0.
            var tolL = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = true,
                Factor = 1.0f
            };

            var tolC = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = true,
                Factor = 1.0f
            };

            var tolH = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = true,
                Factor = 1.0f
            };

            // The sync types receive the parameter set itself, while Sigma receives only
            // PropertyCollection.
            DeltaE = AddProp(new DeltaESyncDeltaEAndTargetScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), tolDE));
            DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), tolL));
            DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), tolC));
            DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), tolH));
            // Sigma takes its range from NumberRange.SigmaLCH.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
        }

        /// <summary>
        /// The base runs first, so the dE-specific step only adds to what the base already did for
        /// a group standard.
        /// </summary>
        internal override void MakeStandardForGroup()
        {
            base.MakeStandardForGroup();

            // when its not a group standard => nothing to do
            if (PropertyCollection.GetCurrentCollection(false) == null)
            {
                return;
            }

            // The null check guards the case where DeltaE has not been assigned.
            if (DeltaE != null)
            {
                DeltaE.Target = null;
            }
        }
    }
}
