/*
 * Builds one angle's tolerance set for the DIN 6175 settings. It holds a delta-E limit with fixed
 * 1.4 fail and 1 warn thresholds, plus dL, da, db, dC and dH tolerances. All five start from one
 * ScaleTolerance that carries only the L factor of the default factor set.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEDIN6175ParameterSet : DeltaEColorParameterSet
    {
        public DeltaEDIN6175ParameterSet(StandardFascade standardFascade, DeltaEDIN6175Settings parent, int angle,
            DeltaEToleranceSubMethode.FactorValue defaultFactor)
            : base(standardFascade, parent, angle)
        {
            var scaleToleranceDe = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.MaxOnly,
                IsSymmetric = false,
                MaxFailed = 1.4f,
                MaxWarning = 1f,
            };

            // Only Factor is set; every other tolerance field keeps its default. With the C
            // default passed by the settings class, L is 1.
            var scaleTolerance = new ScaleTolerance
            {
                Factor = defaultFactor.L,
            };

            DeltaE = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE),
                scaleToleranceDe));

            // The same scaleTolerance object is handed to all five components. Each therefore
            // starts with the L factor rather than its own A, B, C or H factor.
            DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), scaleTolerance));
            DeltaA = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), scaleTolerance));
            DeltaB = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), scaleTolerance));
            DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), scaleTolerance));
            DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), scaleTolerance));
        }
    }
}
