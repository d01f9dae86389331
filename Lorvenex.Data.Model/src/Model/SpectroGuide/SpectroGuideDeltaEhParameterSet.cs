/*
 * Sets up the DeltaEh parameter set for one geometry, with the same structure as the DeltaE 99
 * set. It has an absolute one-sided dE tolerance and symmetric factor tolerances for dL, da, db,
 * dC and dH. Their symmetry flag is shared across siblings through
 * SpectroGuideDeltaEhScaleTolerance, and Sigma defaults to the Lab value.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaEhParameterSet : SpectroGuideDeltaEColorParameterSet
    {
        public SpectroGuideDeltaEhParameterSet(StandardFascade standardFascade, SpectroGuideDeltaEhSettings parent, InheritancePropertyCollection propertyCollection, int angle)
            : base(standardFascade, parent, propertyCollection, angle)
        {
            // dE fails above 1 and warns above 0.7. Only the angle switch gives it a Target.
            var deltaEdefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Value,
                IsSymmetric = false,
                MaxFailed = 1,
                MaxWarning = 0.7f
            };
            // The components start symmetric in factor mode with no limits set.
            var deltaLDefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true
            };
            var deltaAdefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true
            };
            var deltaBdefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true
            };
            var deltaCdefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true
            };
            var deltaHdefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true
            };

            // For geometries 92, 108 and 4500, the dE Target becomes 1.5 and dL, da and db get
            // MaxFailed 1, while dC and dH keep no MaxFailed. Any other angle leaves all of these
            // unset.
            switch (angle)
            {
                case 92:
                case 108:
                case 4500:
                    deltaEdefaults.Target = 1.5f;
                    deltaLDefaults.MaxFailed = 1;
                    deltaAdefaults.MaxFailed = 1;
                    deltaBdefaults.MaxFailed = 1;
                    break;
            }
            
            // Every component must be a SpectroGuideDeltaEhScaleTolerance and dE a
            // DeltaESyncDeltaEWithSymmetricScaleTolerance, because the symmetry setter casts them
            // to these types on every sibling set.
            this.DeltaE = this.AddProp(new DeltaESyncDeltaEWithSymmetricScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), deltaEdefaults));
            this.DeltaL = this.AddProp(new SpectroGuideDeltaEhScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), deltaLDefaults));
            this.DeltaA = this.AddProp(new SpectroGuideDeltaEhScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), deltaAdefaults));
            this.DeltaB = this.AddProp(new SpectroGuideDeltaEhScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), deltaBdefaults));
            this.DeltaC = this.AddProp(new SpectroGuideDeltaEhScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), deltaCdefaults));
            this.DeltaH = this.AddProp(new SpectroGuideDeltaEhScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), deltaHdefaults));
            this.Sigma = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLab));
        }
    }
}
