/*
 * Builds the default tolerances for one star parameter set and adds them as properties through
 * AddProp. The total difference is asymmetric with only an upper limit, while the five axes use
 * both limits and start symmetric, so each axis default gives only an upper failed limit. The axis
 * properties are the star axis tolerance type because its symmetry setter casts every sibling axis
 * to it. Sigma defaults to the Lab value.
 */
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    /// <summary>
    /// Parameter set for the star formula. Every axis fails at 1, and the total difference fails at
    /// 1, warns at 0.7 and targets 1.5.
    /// </summary>
    public class Spectro2ProfilerDeltaEStarParameterSet : Spectro2ProfilerDeltaEColorParameterSet
    {
        /// <summary>
        /// The angle goes only to the base constructor, and none of the defaults below depend on
        /// it, unlike in the h formula's parameter set.
        /// </summary>
        public Spectro2ProfilerDeltaEStarParameterSet(StandardFascade standardFascade, Spectro2ProfilerDeltaEStarSettings parent, InheritancePropertyCollection propertyCollection, int angle) : base(standardFascade, parent, propertyCollection, angle)
        {
            var defaultDeltaE = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.OnlyUpper,
                IsSymmetric = false,
                MaxFailed = 1F,
                MaxWarning = 0.7F,
                Target = 1.5F
            };
            // A symmetric axis gives only MaxFailed, so the lower limit is left unset here.
            var defaultDeltaL = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true,
                MaxFailed = 1
            };
            var defaultDeltaA = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true,
                MaxFailed = 1
            };
            var defaultDeltaB = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true,
                MaxFailed = 1
            };
            var defaultDeltaC = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true,
                MaxFailed = 1
            };
            var defaultDeltaH = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.BothLimits,
                IsSymmetric = true,
                MaxFailed = 1
            };

            // The total difference syncs with the Lab/Ch warning through the formula's own
            // tolerance settings. The symmetry setter casts this property to the symmetric-sync
            // type.
            DeltaE = AddProp(new Spectro2ProfilerDeltaEStarSyncLabChWarningDeltaEScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), defaultDeltaE));
            // Every axis must stay the star axis tolerance type, because its IsSymmetric setter
            // casts DeltaL, DeltaA, DeltaB, DeltaC and DeltaH of each star set to that type and
            // would throw on any other type.
            DeltaL = AddProp(new Spectro2ProfilerDeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), defaultDeltaL));
            DeltaA = AddProp(new Spectro2ProfilerDeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), defaultDeltaA));
            DeltaB = AddProp(new Spectro2ProfilerDeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), defaultDeltaB));
            DeltaC = AddProp(new Spectro2ProfilerDeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), defaultDeltaC));
            DeltaH = AddProp(new Spectro2ProfilerDeltaEStarScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), defaultDeltaH));
            // With Sigma at the Lab value, CalculateDe passes true as its first argument for this
            // set and takes the Lab handling.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLab));
        }
    }
}
