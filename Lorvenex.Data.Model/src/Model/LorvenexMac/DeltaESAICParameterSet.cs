/*
 * Builds the tolerance properties for one viewing angle of the GALBERA method. It makes one dE
 * tolerance and five symmetric ones for L, a, b, C and H, with factors taken from the
 * defaultFactor passed in and fail limits picked by angle. All of them are registered through
 * AddProp, and no change handlers are attached. Sigma is chosen by angle.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
    /// <summary>
    /// GALBERA parameter set: per-angle limits for L, a, b, C and H. Unlike Lorvitra, it has no
    /// rotated-coordinate values and no refresh handler.
    /// </summary>
    public class DeltaESAICParameterSet : DeltaEColorParameterSet
    {
        /// <summary>
        /// DeltaE GALBERA Parameter Set
        /// </summary>
        /// <param name="standardFascade"></param>
        /// <param name="parent"></param>
        /// <param name="angle"></param>
        /// <param name="defaultFactor"></param>
        public DeltaESAICParameterSet(StandardFascade standardFascade, DeltaESAICSettings parent, int angle, DeltaEToleranceSubMethode.FactorValue defaultFactor) : base(standardFascade, parent, angle)
        {
            // Unlike Lorvitra, the overall dE limits here are 1.7 to fail and 1.0 to warn.
            var deltaEtolerance = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Fix,
                IsSymmetric = false,
                MaxFailed = 1.7f,
                MaxWarning = 1
            };

            // The factors come from defaultFactor. The settings class passes its C entry, where
            // every factor is 1.
            var deltaLTolerance = new ScaleTolerance { Mode = ScaleToleranceMode.Fix, IsSymmetric = true, Factor = defaultFactor.L };
            var deltaATolerance = new ScaleTolerance { Mode = ScaleToleranceMode.Fix, IsSymmetric = true, Factor = defaultFactor.A };
            var deltaBTolerance = new ScaleTolerance { Mode = ScaleToleranceMode.Fix, IsSymmetric = true, Factor = defaultFactor.B };
            var deltaCTolerance = new ScaleTolerance { Mode = ScaleToleranceMode.Fix, IsSymmetric = true, Factor = defaultFactor.C };
            var deltaHTolerance = new ScaleTolerance { Mode = ScaleToleranceMode.Fix, IsSymmetric = true, Factor = defaultFactor.H };

            // -15 gets the loosest limits and +15 the middle ones, and the four steeper angles
            // share the tightest. Any other angle keeps the ScaleTolerance defaults.
            switch (angle)
            {
                case -15:
                    deltaLTolerance.MaxFailed = 2.5f;
                    deltaATolerance.MaxFailed = 1.0f;
                    deltaBTolerance.MaxFailed = 1.0f;
                    deltaCTolerance.MaxFailed = 1.5f;
                    deltaHTolerance.MaxFailed = 1.0f;
                    break;
                case 15:
                    deltaLTolerance.MaxFailed = 2.0f;
                    deltaATolerance.MaxFailed = 0.7f;
                    deltaBTolerance.MaxFailed = 0.7f;
                    deltaCTolerance.MaxFailed = 1.0f;
                    deltaHTolerance.MaxFailed = 0.7f;
                    break;
                case 25:
                case 45:
                case 75:
                case 110:
                    deltaLTolerance.MaxFailed = 1.0f;
                    deltaATolerance.MaxFailed = 0.5f;
                    deltaBTolerance.MaxFailed = 0.5f;
                    deltaCTolerance.MaxFailed = 0.7f;
                    deltaHTolerance.MaxFailed = 0.5f;
                    break;
            }

            // dE is a plain InheritancePropertyScaleTolerance built with five flag arguments, not
            // the sync-factor wrapper used for the five components.
            DeltaE = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE),
                deltaEtolerance, true, true, true, true, false));

            // These components are built without the trailing true argument the Lorvitra set
            // passes.
            DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL),
                deltaLTolerance));
            DeltaA = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da),
                deltaATolerance));
            DeltaB = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db),
                deltaBTolerance));
            DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC),
                deltaCTolerance));
            DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH),
                deltaHTolerance));
            // The condition angle <= 15 covers -15 and +15, which use SigmaLab. Angles 25 through
            // 110 use SigmaLCH. The Lorvitra set always uses SigmaLab.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma),angle <= 15? NumberRange.SigmaLab:NumberRange.SigmaLCH));
            // This receives the parent settings object, passed in the same way as in the Lorvitra
            // set.
            SFactorPercentage = AddProp(new SFactorPercentageFloat(standardFascade, parent, PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_SFactorPercentage)));
        }
    }
}
