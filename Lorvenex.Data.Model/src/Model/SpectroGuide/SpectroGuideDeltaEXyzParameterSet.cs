/*
 * Sets up one xyXYZ parameter set with a ΔE tolerance that has failure and warning limits. It adds
 * symmetric, info-only tolerances for Δx, Δy, ΔX, ΔY and ΔZ, plus a Sigma that defaults to the XYZ
 * sigma constant. The component tolerances spread symmetry changes across all xyXYZ sets under the
 * same settings.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaEXyzParameterSet : SpectroGuideDeltaEColorParameterSet
    {
        public SpectroGuideDeltaEXyzParameterSet(StandardFascade standardFascade, SpectroGuideDeltaEXyzSettings parent, InheritancePropertyCollection propertyCollection, int angle)
            : base(standardFascade, parent, propertyCollection, angle)
        {
            // Unlike the ΔE* set, no target is assigned here. The components also get no failure
            // or warning limits, so they start unset.
            var defaultDeltaE = new ScaleTolerance { Mode = ScaleToleranceMode.Tolerance, IsSymmetric = false, MaxFailed = 1, MaxWarning = 0.7f };
            var defaultDeltax = new ScaleTolerance { Mode = ScaleToleranceMode.Info, IsSymmetric = true };
            var defaultDeltay = new ScaleTolerance { Mode = ScaleToleranceMode.Info, IsSymmetric = true };
            var defaultDeltaX = new ScaleTolerance { Mode = ScaleToleranceMode.Info, IsSymmetric = true };
            var defaultDeltaY = new ScaleTolerance { Mode = ScaleToleranceMode.Info, IsSymmetric = true };
            var defaultDeltaZ = new ScaleTolerance { Mode = ScaleToleranceMode.Info, IsSymmetric = true };

            // ΔE must be a DeltaESyncDeltaEWithSymmetricScaleTolerance, because the component
            // symmetry setter casts to that type to update its target.
            DeltaE = AddProp(new DeltaESyncDeltaEWithSymmetricScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), defaultDeltaE));

            Deltax = AddProp(new SpectroGuideDeltaEXyzScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dx), defaultDeltax));
            Deltay = AddProp(new SpectroGuideDeltaEXyzScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dy), defaultDeltay));
            DeltaX = AddProp(new SpectroGuideDeltaEXyzScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dX), defaultDeltaX));
            DeltaY = AddProp(new SpectroGuideDeltaEXyzScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dY), defaultDeltaY));
            DeltaZ = AddProp(new SpectroGuideDeltaEXyzScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dZ), defaultDeltaZ));

            // Sigma is stored in this set's own property collection.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaXYZ));
        }

        /// <summary>
        /// Lowercase x and y and uppercase X, Y and Z are separate properties, each assigned once
        /// in the constructor.
        /// </summary>
        public InheritancePropertyScaleTolerance Deltax { get; protected set; }
        public InheritancePropertyScaleTolerance Deltay { get; protected set; }
        public InheritancePropertyScaleTolerance DeltaX { get; protected set; }
        public InheritancePropertyScaleTolerance DeltaY { get; protected set; }
        public InheritancePropertyScaleTolerance DeltaZ { get; protected set; }
    }
}
