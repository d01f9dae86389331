/*
 * Builds the parameter set for the XYZ settings: a one-sided delta E tolerance and five symmetric
 * tolerances for x, y, X, Y and Z. The Sigma default is SigmaXYZ. Changing symmetry on any of the
 * five tolerances applies the change to every XYZ set under the same parent.
 */
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerDeltaEXyzParameterSet : Spectro2ProfilerDeltaEColorParameterSet
    {

        public Spectro2ProfilerDeltaEXyzParameterSet(StandardFascade standardFascade, Spectro2ProfilerDeltaEXyzSettings parent, InheritancePropertyCollection propertyCollection, int angle) : base(standardFascade, parent, propertyCollection, angle)
        {
            // Delta E has only an upper limit, with failure at 1 and warning at 0.7; no Target is
            // set, so HasDeToleranceSet stays false until one is supplied.
            var defaultDeltaE = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.OnlyUpper,
                IsSymmetric = false,
                MaxFailed = 1F,
                MaxWarning = 0.7F,
            };
            // The five coordinate tolerances use both limits and are symmetric, but start with no
            // limit values.
            var defaultDeltax = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true
            };
            var defaultDeltay = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true
            };
            var defaultDeltaX = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true
            };
            var defaultDeltaY = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true
            };
            var defaultDeltaZ = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true
            };

            // Delta E must be the symmetric-sync type, because the XYZ tolerance's IsSymmetric
            // setter casts it to that type.
            DeltaE = AddProp(new DeltaESyncDeltaEWithSymmetricScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), defaultDeltaE));
            Deltax = AddProp(new Spectro2ProfilerDeltaEXyzScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dx), defaultDeltax));
            Deltay = AddProp(new Spectro2ProfilerDeltaEXyzScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dy), defaultDeltay));
            DeltaX = AddProp(new Spectro2ProfilerDeltaEXyzScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dX), defaultDeltaX));
            DeltaY = AddProp(new Spectro2ProfilerDeltaEXyzScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dY), defaultDeltaY));
            DeltaZ = AddProp(new Spectro2ProfilerDeltaEXyzScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dZ), defaultDeltaZ));
            // SigmaXYZ differs from SigmaLab, so CalculateDe would pass false for its Lab flag.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaXYZ));
        }

        /// <summary>
        /// These five properties are assigned only in the constructor; the symmetry fan-out casts
        /// each one to the XYZ tolerance type.
        /// </summary>
        public InheritancePropertyScaleTolerance Deltax { get; protected set; }

        public InheritancePropertyScaleTolerance Deltay { get; protected set; }

        public InheritancePropertyScaleTolerance DeltaX { get; protected set; }

        public InheritancePropertyScaleTolerance DeltaY { get; protected set; }

        public InheritancePropertyScaleTolerance DeltaZ { get; protected set; }
    }
}
