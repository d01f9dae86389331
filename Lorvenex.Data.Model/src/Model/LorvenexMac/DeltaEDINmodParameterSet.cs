/*
 * Builds one angle's tolerance set for the DINmod settings. Each component (L, a, b, C, H) gets
 * its own symmetric MaxOnly tolerance. Its factor comes from the matching field of the default
 * factor set, and its fail limit depends on the viewing angle. The delta-E limit is fixed, Sigma
 * is chosen by angle, and an S-factor percentage tied to the parent settings is added last.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEDINmodParameterSet : DeltaEColorParameterSet
    {
        public DeltaEDINmodParameterSet(StandardFascade standardFascade, DeltaEDINmodSettings parent, int angle,
            DeltaEToleranceSubMethode.FactorValue defaultFactor) : base(standardFascade, parent, angle)
        {
            #region Factor

            // Fixed delta-E thresholds, the same at every angle: fail above 1.4, warn above 1.
            var scaleToleranceDe = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.MaxOnly,
                IsSymmetric = false,
                MaxFailed = 1.4f,
                MaxWarning = 1f,
            };

            // Each component tolerance takes its Factor from the matching field of the default
            // factor set; with the C default, all five are 1. MaxFailed is filled in by the angle
            // switch below, and no MaxWarning is set.
            var scaleToleranceL = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.MaxOnly,
                IsSymmetric = true,
                Factor = defaultFactor.L
            };

            var scaleToleranceA = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.MaxOnly,
                IsSymmetric = true,
                Factor = defaultFactor.A
            };

            var scaleToleranceB = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.MaxOnly,
                IsSymmetric = true,
                Factor = defaultFactor.B
            };

            var scaleToleranceC = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.MaxOnly,
                IsSymmetric = true,
                Factor = defaultFactor.C
            };

            var scaleToleranceH = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.MaxOnly,
                IsSymmetric = true,
                Factor = defaultFactor.H
            };
            // Fail limits tighten as the angle moves away from -15. L is 2.5 at -15, 2 at 15, and
            // 1 from 25 upward. a, b and H go 1, 0.7, 0.5, and C goes 1.5, 1, 0.7. An angle not
            // listed here keeps the default MaxFailed.
            switch (angle)
            {
                // -15 has the widest limits of all angles.
                case -15:
                    scaleToleranceL.MaxFailed = 2.5f;
                    scaleToleranceA.MaxFailed = 1f;
                    scaleToleranceB.MaxFailed = 1f;
                    scaleToleranceC.MaxFailed = 1.5f;
                    scaleToleranceH.MaxFailed = 1f;
                    break;
                case 15:
                    scaleToleranceL.MaxFailed = 2f;
                    scaleToleranceA.MaxFailed = 0.7f;
                    scaleToleranceB.MaxFailed = 0.7f;
                    scaleToleranceC.MaxFailed = 1f;
                    scaleToleranceH.MaxFailed = 0.7f;
                    break;
                // 25, 45, 75 and 110 use identical limits, kept as separate cases.
                case 25:
                    scaleToleranceL.MaxFailed = 1f;
                    scaleToleranceA.MaxFailed = 0.5f;
                    scaleToleranceB.MaxFailed = 0.5f;
                    scaleToleranceC.MaxFailed = 0.7f;
                    scaleToleranceH.MaxFailed = 0.5f;
                    break;
                case 45:
                    scaleToleranceL.MaxFailed = 1f;
                    scaleToleranceA.MaxFailed = 0.5f;
                    scaleToleranceB.MaxFailed = 0.5f;
                    scaleToleranceC.MaxFailed = 0.7f;
                    scaleToleranceH.MaxFailed = 0.5f;
                    break;
                case 75:
                    scaleToleranceL.MaxFailed = 1f;
                    scaleToleranceA.MaxFailed = 0.5f;
                    scaleToleranceB.MaxFailed = 0.5f;
                    scaleToleranceC.MaxFailed = 0.7f;
                    scaleToleranceH.MaxFailed = 0.5f;
                    break;
                case 110:
                    scaleToleranceL.MaxFailed = 1f;
                    scaleToleranceA.MaxFailed = 0.5f;
                    scaleToleranceB.MaxFailed = 0.5f;
                    scaleToleranceC.MaxFailed = 0.7f;
                    scaleToleranceH.MaxFailed = 0.5f;
                    break;
            }

            #endregion Factor
            // DeltaE is an inheritance property over this set's PropertyCollection, while the five
            // component tolerances are built with this set as owner.
            DeltaE = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE),
                scaleToleranceDe));

            DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), scaleToleranceL));
            DeltaA = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), scaleToleranceA));
            DeltaB = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), scaleToleranceB));
            DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), scaleToleranceC));
            DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), scaleToleranceH));

            // angle <= 15 covers -15 and 15, which get SigmaLab. From 25 up the test fails; for
            // example, angle 25 takes SigmaLCH.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma),
                angle <= 15 ? NumberRange.SigmaLab : NumberRange.SigmaLCH));

            // Receives the parent settings, whereas the component tolerances are bound only to
            // this parameter set.
            SFactorPercentage = AddProp(new SFactorPercentageFloat(standardFascade, parent, PropertyCollection,
                new PropertyIdentifier(NumberRange.Id_ColorParameterSet_SFactorPercentage)));
        }
    }
}
