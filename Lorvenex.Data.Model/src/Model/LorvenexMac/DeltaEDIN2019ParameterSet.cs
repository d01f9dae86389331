
/*
 * Builds one angle's tolerance properties for the DIN 2019 scheme. It creates default
 * ScaleTolerance values for dE and for the five components dL, da, db, dC and dH, and sets fail
 * limits for the components by angle. It then registers each value through AddProp. Each
 * component's Factor is read from the FactorValue passed in, including its A and B members, which
 * the combined scheme does not read. The dE default matches the combined set's: MaxFailed 1.4,
 * MaxWarning 1, not symmetric and with no factor.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEDIN2019ParameterSet : DeltaEColorParameterSet
    {
        public DeltaEDIN2019ParameterSet(StandardFascade standardFascade, DeltaEDIN2019Settings parent, int angle, DeltaEToleranceSubMethode.FactorValue defaultFactor) : base(standardFascade, parent, angle)
        {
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

            // da and db take their factors from the A and B members of the passed FactorValue.
            ScaleTolerance defaultDeltAValue = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Larger,
                IsSymmetric = true,
                Factor = defaultFactor.A
            };

            ScaleTolerance defaultDeltaBValue = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Larger,
                IsSymmetric = true,
                Factor = defaultFactor.B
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


            // Only -15, 15, 25, 45, 75 and 110 set a MaxFailed for the components; any other angle
            // leaves it as the initializers did. da and db always share a value: 1 at -15, 0.7 at
            // 15, and 0.5 from 25 upward. Example for angle 15: dL 2, da 0.7, db 0.7, dC 1, dH
            // 0.7.
            switch (angle)
            {
                case -15:
                    defaultDeltaLValue.MaxFailed = 2.5f;
                    defaultDeltAValue.MaxFailed = 1f;
                    defaultDeltaBValue.MaxFailed = 1f;
                    defaultDeltaCValue.MaxFailed = 1.5f;
                    defaultDeltaHValue.MaxFailed = 1f;
                    break;
                case 15:
                    defaultDeltaLValue.MaxFailed = 2f;
                    defaultDeltAValue.MaxFailed = 0.7f;
                    defaultDeltaBValue.MaxFailed = 0.7f;
                    defaultDeltaCValue.MaxFailed = 1f;
                    defaultDeltaHValue.MaxFailed = 0.7f;
                    break;
                case 25:
                    defaultDeltaLValue.MaxFailed = 1f;
                    defaultDeltAValue.MaxFailed = 0.5f;
                    defaultDeltaBValue.MaxFailed = 0.5f;
                    defaultDeltaCValue.MaxFailed = 0.7f;
                    defaultDeltaHValue.MaxFailed = 0.5f;
                    break;
                // These three angles get exactly the same numbers as 25; they are kept as a
                // separate case.
                case 45:
                case 75:
                case 110:
                    defaultDeltaLValue.MaxFailed = 1f;
                    defaultDeltAValue.MaxFailed = 0.5f;
                    defaultDeltaBValue.MaxFailed = 0.5f;
                    defaultDeltaCValue.MaxFailed = 0.7f;
                    defaultDeltaHValue.MaxFailed = 0.5f;
                    break;
            }

            // dL, dC and dH pass the trailing true argument; dE, da and db do not.
            DeltaE = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), defaultDeltaEValue));
            DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), defaultDeltaLValue, true));
            DeltaA = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), defaultDeltAValue));
            DeltaB = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), defaultDeltaBValue));
            DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), defaultDeltaCValue, true));
            DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), defaultDeltaHValue, true));

            // Sigma defaults to NumberRange.SigmaLCH and Coo to 0. No RotationAngle or Loo
            // property is created here, unlike in the combined set.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
            Coo = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Coo), 0));

            // SFactorPercentage is built from the fascade, the parent settings and this set's
            // PropertyCollection.
            SFactorPercentage = AddProp(new SFactorPercentageFloat(standardFascade, parent, PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_SFactorPercentage)));
        }

    }
}
