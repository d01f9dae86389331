/*
 * Builds the tolerance set for one measuring angle of its owning settings. It first prepares
 * default tolerances for total dE and for the L, a, b, C and H differences, then sets the upper
 * fail limit of L to H per angle, then registers each tolerance as a property of the set. The L to
 * H tolerances take their factor from the factor row passed in, so the caller decides which
 * sub-method's factors seed them. Sigma is chosen from the angle, and the S-factor percentage is
 * tied to the parent settings.
 */
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.LorvenexMac;
using Lorvenex.Data.Services;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEBMWParameterSet : DeltaEColorParameterSet
    {
        public DeltaEBMWParameterSet(StandardFascade standardFascade, DeltaEBMWSettings parent, int angle, DeltaEToleranceSubMethode.FactorValue defaultFactor)
            : base(standardFascade, parent, angle)
        {
            // Total dE carries no factor and keeps the same limits at every angle: upper fail
            // limit 1.7 and upper warning limit 1.4.
            var deltaE = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Symmetrical,
                IsSymmetric = false,
                MaxFailed = 1.7f,
                MaxWarning = 1.4f,
            };
            // The L to H tolerances are symmetric and get no MaxFailed here; the angle switch
            // below supplies it.
            var deltaL = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Symmetrical,
                IsSymmetric = true,
                Factor = defaultFactor.L,
            };
            var deltaA = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Symmetrical,
                IsSymmetric = true,
                Factor = defaultFactor.A,
            };
            var deltaB = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Symmetrical,
                IsSymmetric = true,
                Factor = defaultFactor.B,
            };
            var deltaC = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Symmetrical,
                IsSymmetric = true,
                Factor = defaultFactor.C,
            };
            var deltaH = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Symmetrical,
                IsSymmetric = true,
                Factor = defaultFactor.H,
            };

            // Any angle other than these six has already thrown an ArgumentException in
            // CreateIdFromAngle, reached through the base constructor chain, so no default branch
            // is needed. Angle -15 gets the widest limits and 15 the next widest, for example L
            // 2.0 and C 1.0 at 15. Angles 25, 45, 75 and 110 all share L 1.0, a/b/H 0.5 and C 0.7.
            switch (angle)
            {
                case -15:
                    deltaL.MaxFailed = 2.5f;
                    deltaA.MaxFailed = 1.0f;
                    deltaB.MaxFailed = 1.0f;
                    deltaC.MaxFailed = 1.5f;
                    deltaH.MaxFailed = 1.0f;
                    break;
                case 15:
                    deltaL.MaxFailed = 2.0f;
                    deltaA.MaxFailed = 0.7f;
                    deltaB.MaxFailed = 0.7f;
                    deltaC.MaxFailed = 1.0f;
                    deltaH.MaxFailed = 0.7f;
                    break;
                case 25:
                    deltaL.MaxFailed = 1.0f;
                    deltaA.MaxFailed = 0.5f;
                    deltaB.MaxFailed = 0.5f;
                    deltaC.MaxFailed = 0.7f;
                    deltaH.MaxFailed = 0.5f;
                    break;
                case 45:
                    deltaL.MaxFailed = 1.0f;
                    deltaA.MaxFailed = 0.5f;
                    deltaB.MaxFailed = 0.5f;
                    deltaC.MaxFailed = 0.7f;
                    deltaH.MaxFailed = 0.5f;
                    break;
                case 75:
                    deltaL.MaxFailed = 1.0f;
                    deltaA.MaxFailed = 0.5f;
                    deltaB.MaxFailed = 0.5f;
                    deltaC.MaxFailed = 0.7f;
                    deltaH.MaxFailed = 0.5f;
                    break;
                case 110:
                    deltaL.MaxFailed = 1.0f;
                    deltaA.MaxFailed = 0.5f;
                    deltaB.MaxFailed = 0.5f;
                    deltaC.MaxFailed = 0.7f;
                    deltaH.MaxFailed = 0.5f;
                    break;
            }

            // Total dE is a plain inheritance property in the set's PropertyCollection with fixed
            // flag arguments. The L to H deltas below are built around the parameter set itself
            // rather than the collection.
            DeltaE = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection,
                                                                              new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE),
                                                                              deltaE, true, true, true, true, false));

            DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this,
                    new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL),
                    deltaL,
                    false
                ));

            DeltaA = AddProp(new DeltaESyncFactorScaleTolerance(
                    this,
                    new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da),
                    deltaA,
                    false
                ));

            DeltaB = AddProp(new DeltaESyncFactorScaleTolerance(
                    this,
                    new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db),
                    deltaB,
                    false
                ));

            DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(
                    this,
                    new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC),
                    deltaC,
                    false
                ));

            DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(
                    this,
                    new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH),
                    deltaH,
                    false
                ));

            // Angles -15 and 15 get SigmaLab and all steeper angles get SigmaLCH, so angle 25 gets
            // SigmaLCH. CalculateDe tests Sigma for equality with SigmaLab, and IsLab/IsLCH test
            // it against 0.5.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), angle <= 15 ? NumberRange.SigmaLab : NumberRange.SigmaLCH));
            // Unlike the other properties, the S-factor percentage also receives the fascade and
            // the parent settings.
            SFactorPercentage = AddProp(new SFactorPercentageFloat(standardFascade, parent, PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_SFactorPercentage)));
        }
    }
}
