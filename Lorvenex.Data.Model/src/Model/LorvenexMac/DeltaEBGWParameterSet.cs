/*
 * Builds the tolerance properties of one measurement angle for the BGW dE method: an overall dE
 * tolerance plus symmetric tolerances for dL, da, db, dC and dH. The component tolerances take
 * their factor from the FactorValue handed in by DeltaEBGWSettings and their fail limit from a
 * table keyed by the angle. Each tolerance is fully set up on a local object before AddProp
 * registers it, so the angle switch runs before any registration.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
    /// <summary>
    /// Specific settings for angle-dependent dE
    /// </summary>
    public class DeltaEBGWParameterSet : DeltaEColorParameterSet
    {
        /// <summary>
        /// angle picks both the component fail limits and the Sigma default; defaultFactor supplies
        /// one factor per component (L, A, B, C, H).
        /// </summary>
        public DeltaEBGWParameterSet(StandardFascade standardFascade, DeltaEBGWSettings parent, int angle, DeltaEToleranceSubMethode.FactorValue defaultFactor)
            : base(standardFascade, parent, angle)
        {
            // Overall dE is one-sided (IsSymmetric false) with a warning level of 1.0 and a fail
            // level of 1.7, and it depends neither on the angle nor on defaultFactor.
            ScaleTolerance scaleDE = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.Standard,
                IsSymmetric = false,
                MaxFailed = 1.7f,
                MaxWarning = 1.0f
            };
            // The five component tolerances are symmetric and only get a factor here; their
            // MaxFailed is filled in by the switch below. DeltaEBGWSettings passes its C preset,
            // so each factor is 1.0.
            ScaleTolerance scaleDL = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.Standard,
                IsSymmetric = true,
                Factor = defaultFactor.L
            };
            ScaleTolerance scaleDa = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.Standard,
                IsSymmetric = true,
                Factor = defaultFactor.A
            };
            ScaleTolerance scaleDb = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.Standard,
                IsSymmetric = true,
                Factor = defaultFactor.B
            };
            ScaleTolerance scaleDC = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.Standard,
                IsSymmetric = true,
                Factor = defaultFactor.C
            };
            ScaleTolerance scaleDH = new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.Standard,
                IsSymmetric = true,
                Factor = defaultFactor.H
            };
            // Fail limits per angle are widest at -15 and tightest from 25 upward, where 25, 45,
            // 75 and 110 share the same values. For example, angle 15 gives dL 2.0, dC 1.0 and 0.7
            // for da, db and dH. An unlisted angle leaves MaxFailed at whatever ScaleTolerance
            // starts with.
            switch (angle)
            {
                case -15:
                    scaleDL.MaxFailed = 2.5f;
                    scaleDa.MaxFailed = 1.0f;
                    scaleDb.MaxFailed = 1.0f;
                    scaleDC.MaxFailed = 1.5f;
                    scaleDH.MaxFailed = 1.0f;
                    break;

                case 15:
                    scaleDL.MaxFailed = 2.0f;
                    scaleDa.MaxFailed = 0.7f;
                    scaleDb.MaxFailed = 0.7f;
                    scaleDC.MaxFailed = 1.0f;
                    scaleDH.MaxFailed = 0.7f;
                    break;

                case 25:
                    scaleDL.MaxFailed = 1.0f;
                    scaleDa.MaxFailed = 0.5f;
                    scaleDb.MaxFailed = 0.5f;
                    scaleDC.MaxFailed = 0.7f;
                    scaleDH.MaxFailed = 0.5f;
                    break;

                case 45:
                    scaleDL.MaxFailed = 1.0f;
                    scaleDa.MaxFailed = 0.5f;
                    scaleDb.MaxFailed = 0.5f;
                    scaleDC.MaxFailed = 0.7f;
                    scaleDH.MaxFailed = 0.5f;
                    break;

                case 75:
                    scaleDL.MaxFailed = 1.0f;
                    scaleDa.MaxFailed = 0.5f;
                    scaleDb.MaxFailed = 0.5f;
                    scaleDC.MaxFailed = 0.7f;
                    scaleDH.MaxFailed = 0.5f;
                    break;

                case 110:
                    scaleDL.MaxFailed = 1.0f;
                    scaleDa.MaxFailed = 0.5f;
                    scaleDb.MaxFailed = 0.5f;
                    scaleDC.MaxFailed = 0.7f;
                    scaleDH.MaxFailed = 0.5f;
                    break;
            }


            // dE is registered on PropertyCollection directly, while the component tolerances
            // below receive the parameter set itself.
            DeltaE = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, NumberRange.Id_ColorParameterSet_dE, scaleDE, true, true, true, true, false));
            DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, NumberRange.Id_ColorParameterSet_dL, scaleDL, false));
            DeltaA = AddProp(new DeltaESyncFactorScaleTolerance(this, NumberRange.Id_ColorParameterSet_da, scaleDa, false));
            DeltaB = AddProp(new DeltaESyncFactorScaleTolerance(this, NumberRange.Id_ColorParameterSet_db, scaleDb, false));
            DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, NumberRange.Id_ColorParameterSet_dC, scaleDC, false));
            DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, NumberRange.Id_ColorParameterSet_dH, scaleDH, false));
            // Angles up to 15 (that is -15 and 15) default Sigma to SigmaLab; 25 and above default
            // to SigmaLCH.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, NumberRange.Id_ColorParameterSet_Sigma, angle <= 15 ? NumberRange.SigmaLab : NumberRange.SigmaLCH));
            // Unlike the other properties, this one is given the fascade and the owning settings
            // object as well as the collection.
            SFactorPercentage = AddProp(new SFactorPercentageFloat(standardFascade, parent, PropertyCollection, NumberRange.Id_ColorParameterSet_SFactorPercentage));
        }
    }
}
