/*
 * Builds the parameter set for the Eh settings: a one-sided delta E tolerance and symmetric L, a,
 * b, C and h tolerances. For a few specific angles it also sets preset limits. The Sigma default
 * is SigmaLab, so CalculateDe treats these sets as Lab.
 */
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerDeltaEhParameterSet : Spectro2ProfilerDeltaEColorParameterSet
    {
        public Spectro2ProfilerDeltaEhParameterSet(StandardFascade standardFascade, Spectro2ProfilerDeltaEhSettings parent, InheritancePropertyCollection propertyCollection, int angle) : base(standardFascade, parent, propertyCollection, angle)
        {
            // Delta E has only an upper limit, with failure at 1 and warning at 0.7; it has a
            // target only on the preset angles below.
            var defaultDeltaE = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.OnlyUpper,
                IsSymmetric = false,
                MaxFailed = 1F,
                MaxWarning = 0.7F,
            };
            var defaultDeltaL = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true,
            };
            var defaultDeltaA = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true,
            };
            var defaultDeltaB = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true,
            };
            var defaultDeltaC = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true,
            };
            var defaultDeltaH = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true,
            };

            // For the angles 4500, 108 and 92, the delta E target is 1.5 and L, a and b fail at 1;
            // C and h never get limits. The Eh settings pass 4500, so this branch runs.
            if (angle == 4500 || angle == 108 || angle == 92)
            {
                defaultDeltaE.Target = 1.5F;
                defaultDeltaL.MaxFailed = 1;
                defaultDeltaA.MaxFailed = 1;
                defaultDeltaB.MaxFailed = 1;
            }

            // Delta E must be the symmetric-sync type, because the Eh tolerance's IsSymmetric
            // setter casts it to that type.
            DeltaE = AddProp(new DeltaESyncDeltaEWithSymmetricScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), defaultDeltaE));
            DeltaL = AddProp(new Spectro2ProfilerDeltaEhScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), defaultDeltaL));
            DeltaA = AddProp(new Spectro2ProfilerDeltaEhScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), defaultDeltaA));
            DeltaB = AddProp(new Spectro2ProfilerDeltaEhScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), defaultDeltaB));
            DeltaC = AddProp(new Spectro2ProfilerDeltaEhScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), defaultDeltaC));
            DeltaH = AddProp(new Spectro2ProfilerDeltaEhScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), defaultDeltaH));
            // SigmaLab makes the first CalculateDe argument true.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLab));
        }
    }
}
