
/*
 * Builds one angle's tolerance properties for the combined dE, dL, dC and dH scheme. The
 * constructor first prepares default ScaleTolerance values and then sets the dL, dC and dH fail
 * limits by angle. It then registers each value through AddProp and stores what AddProp returns.
 * The Factor for each component comes from the FactorValue handed in, and DeltaECombSettings
 * always passes the first entry of its list, so L, C and H are all 1. All work happens in the
 * constructor; the class keeps no other state.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaECombParameterSet : DeltaEColorParameterSet
    {
        public DeltaECombParameterSet(StandardFascade standardFascade, DeltaECombSettings parent, int angle, DeltaEToleranceSubMethode.FactorValue defaultFactor) : base(standardFascade, parent, angle)
        {
            // dE gets the same limits at every angle: MaxFailed 1.4 and MaxWarning 1, not
            // symmetric and with no Factor.
            ScaleTolerance defaultDeltaEValue = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Larger,
                IsSymmetric = false,
                MaxFailed = 1.4f,
                MaxWarning = 1f
            };

            ScaleTolerance defaultDeltaLValue = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Larger,
                IsSymmetric = true,
                Factor = defaultFactor.L
            };

            ScaleTolerance defaultDeltaCValue = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Larger,
                IsSymmetric = true,
                Factor = defaultFactor.C
            };

            ScaleTolerance defaultDeltaHValue = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Larger,
                IsSymmetric = true,
                Factor = defaultFactor.H
            };


            // Only the listed angles get a MaxFailed for dL, dC and dH; any other angle keeps the
            // initializers above, which set none. Example: angle 15 gives dL 2, dC 1 and dH 0.7,
            // while 25, 45, 75 and 110 all end up with 1, 0.7 and 0.5.
            switch (angle)
            {
                case -15:
                    defaultDeltaLValue.MaxFailed = 2.5f;
                    defaultDeltaCValue.MaxFailed = 1.5f;
                    defaultDeltaHValue.MaxFailed = 1f;
                    break;
                case 15:
                    defaultDeltaLValue.MaxFailed = 2f;
                    defaultDeltaCValue.MaxFailed = 1f;
                    defaultDeltaHValue.MaxFailed = 0.7f;
                    break;
                case 25:
                    defaultDeltaLValue.MaxFailed = 1f;
                    defaultDeltaCValue.MaxFailed = 0.7f;
                    defaultDeltaHValue.MaxFailed = 0.5f;
                    break;
                case 45:
                case 75:
                case 110:
                    defaultDeltaLValue.MaxFailed = 1f;
                    defaultDeltaCValue.MaxFailed = 0.7f;
                    defaultDeltaHValue.MaxFailed = 0.5f;
                    break;
            }

            // dE is registered without the trailing true argument that dL, dC and dH pass.
            DeltaE = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), defaultDeltaEValue));
            DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), defaultDeltaLValue, true));
            DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), defaultDeltaCValue, true));
            DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), defaultDeltaHValue, true));

            // Sigma defaults to NumberRange.SigmaLCH, and RotationAngle, Coo and Loo default to 0;
            // RotationAngle and Loo exist here but not in the DIN 2019 set.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
            RotationAngle = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_RotationAngle), 0));
            Coo = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Coo), 0));
            Loo = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Loo), 0));

            // SFactorPercentage is the only property here built from the fascade and the parent
            // settings object rather than from this set alone.
            SFactorPercentage = AddProp(new SFactorPercentageFloat(standardFascade, parent, PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_SFactorPercentage)));
        }
    }
}
