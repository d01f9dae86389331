
/*
 * Builds one angle's tolerance properties for the Daimler scheme. dE uses Ratio mode with
 * MaxFailed 0.2 and a Target that depends on the angle. The five components dL, da, db, dC and dH
 * are symmetric with Larger mode. Unlike the combined and DIN 2019 sets, it takes no factor and
 * sets no Factor or MaxWarning on any value. dE is wrapped in DeltaEDaimlerDeltaEScaleTolerance
 * and each component in DeltaEDaimlerScaleTolerance. The setters of those types cast the siblings'
 * properties back to these exact types, so the wrappers must stay as built here.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEDaimlerParameterSet : DeltaEColorParameterSet
    {
        public DeltaEDaimlerParameterSet(StandardFascade standardFascade, DeltaEDaimlerSettings parent, int angle) : base(standardFascade, parent, angle)
        {
            // MaxFailed 0.2 is the same at every angle; only Target varies.
            ScaleTolerance defaultDeltaEValue = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Ratio,
                IsSymmetric = false,
                MaxFailed = 0.2f
            };

            // The components start symmetric with no MaxFailed until the switch below sets one.
            ScaleTolerance defaultDeltaLValue = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Larger,
                IsSymmetric = true,
            };

            ScaleTolerance defaultDeltAValue = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Larger,
                IsSymmetric = true,
            };

            ScaleTolerance defaultDeltaBValue = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Larger,
                IsSymmetric = true,
            };

            ScaleTolerance defaultDeltaCValue = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Larger,
                IsSymmetric = true,
            };

            ScaleTolerance defaultDeltaHValue = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Larger,
                IsSymmetric = true,
            };


            // -15 and 15 give dE a Target of 2, and each later listed angle gives 1.5. At -15, dL,
            // da and db get 2 and dC and dH get 1. At 15 only dL gets 2 and the rest get 1. From
            // 25 on, all five get 1. An unlisted angle leaves dE without a Target and the
            // components without MaxFailed.
            switch (angle)
            {
                case -15:
                    defaultDeltaEValue.Target = 2f;
                    defaultDeltaLValue.MaxFailed = 2f;
                    defaultDeltAValue.MaxFailed = 2f;
                    defaultDeltaBValue.MaxFailed = 2f;
                    defaultDeltaCValue.MaxFailed = 1f;
                    defaultDeltaHValue.MaxFailed = 1f;
                    break;
                case 15:
                    defaultDeltaEValue.Target = 2f;
                    defaultDeltaLValue.MaxFailed = 2f;
                    defaultDeltAValue.MaxFailed = 1f;
                    defaultDeltaBValue.MaxFailed = 1f;
                    defaultDeltaCValue.MaxFailed = 1f;
                    defaultDeltaHValue.MaxFailed = 1f;
                    break;
                case 25:
                    defaultDeltaEValue.Target = 1.5f;
                    defaultDeltaLValue.MaxFailed = 1f;
                    defaultDeltAValue.MaxFailed = 1f;
                    defaultDeltaBValue.MaxFailed = 1f;
                    defaultDeltaCValue.MaxFailed = 1f;
                    defaultDeltaHValue.MaxFailed = 1f;
                    break;
                // 45, 75 and 110 repeat the values for 25 as separate cases.
                case 45:
                    defaultDeltaEValue.Target = 1.5f;
                    defaultDeltaLValue.MaxFailed = 1f;
                    defaultDeltAValue.MaxFailed = 1f;
                    defaultDeltaBValue.MaxFailed = 1f;
                    defaultDeltaCValue.MaxFailed = 1f;
                    defaultDeltaHValue.MaxFailed = 1f;
                    break;
                case 75:
                    defaultDeltaEValue.Target = 1.5f;
                    defaultDeltaLValue.MaxFailed = 1f;
                    defaultDeltAValue.MaxFailed = 1f;
                    defaultDeltaBValue.MaxFailed = 1f;
                    defaultDeltaCValue.MaxFailed = 1f;
                    defaultDeltaHValue.MaxFailed = 1f;
                    break;
                case 110:
                    defaultDeltaEValue.Target = 1.5f;
                    defaultDeltaLValue.MaxFailed = 1f;
                    defaultDeltAValue.MaxFailed =1f;
                    defaultDeltaBValue.MaxFailed = 1f;
                    defaultDeltaCValue.MaxFailed = 1f;
                    defaultDeltaHValue.MaxFailed = 1f;
                    break;
            }

            // The dE Target getter reads DeltaL.IsSymmetric, so it depends on DeltaL, which is
            // assigned in the next statement.
            DeltaE = AddProp(new DeltaEDaimlerDeltaEScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), defaultDeltaEValue));
            DeltaL = AddProp(new DeltaEDaimlerScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), defaultDeltaLValue));
            DeltaA = AddProp(new DeltaEDaimlerScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), defaultDeltAValue));
            DeltaB = AddProp(new DeltaEDaimlerScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), defaultDeltaBValue));
            DeltaC = AddProp(new DeltaEDaimlerScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), defaultDeltaCValue));
            DeltaH = AddProp(new DeltaEDaimlerScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), defaultDeltaHValue));

            // Sigma defaults to NumberRange.SigmaLab rather than SigmaLCH as in the other two
            // schemes. No Coo, RotationAngle, Loo or SFactorPercentage property is created.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLab));
        }
    }
}
