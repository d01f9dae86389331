/*
 * Builds the single parameter set used by the delta E 94 settings, with a one-sided delta E
 * tolerance and symmetric dL, dC and dH tolerances. When it is made a group standard, it also
 * drops the delta E target, but only when a current collection exists.
 */
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerDeltaEStar94ParameterSet : Spectro2ProfilerDeltaEColorParameterSet
    {
        /// <summary>
        /// Mutable statics read once, in the constructor, so changing them affects only sets built
        /// afterwards.
        /// </summary>
        public static float MaxFailedDefault = 1F;
        public static float MaxWarningDefault = 0.7F;

        public Spectro2ProfilerDeltaEStar94ParameterSet(StandardFascade standardFascade, Spectro2ProfilerDeltaEStar94Settings parent, InheritancePropertyCollection propertyCollection, int angle) : base(standardFascade, parent, propertyCollection, angle)
        {
            // Only an upper delta E limit is set, with failure at 1, warning at 0.7 and a target
            // of 1.
            var defaultDeltaE = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.OnlyUpper,
                IsSymmetric = false,
                MaxFailed = MaxFailedDefault,
                MaxWarning = MaxWarningDefault,
                Target = 1f,
            };
            // The three component tolerances use both limits, are symmetric and have a factor of
            // 1; no DeltaA or DeltaB is created here.
            var defaultDeltaL = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true,
                Factor = 1F
            };
            var defaultDeltaC = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true,
                Factor = 1F
            };
            var defaultDeltaH = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true,
                Factor = 1F
            };

            DeltaE = AddProp(new DeltaESyncDeltaEAndTargetScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), defaultDeltaE));
            DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), defaultDeltaL, false));
            DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), defaultDeltaC, false));
            DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), defaultDeltaH, false));
            // Sigma defaults to SigmaLCH, so CalculateDe passes false for its Lab flag.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
        }

        internal override void MakeStandardForGroup()
        {
            base.MakeStandardForGroup();
            // With no current collection, the method returns after the base reset and keeps the
            // target.
            if (PropertyCollection.GetCurrentCollection(false) == null)
            {
                //Only group collection can make this.
                return;
            }

            // DeltaE can still be null when it was not assigned, so it is checked.
            if (DeltaE != null)
                DeltaE.Target = null;
        }
    }
}
