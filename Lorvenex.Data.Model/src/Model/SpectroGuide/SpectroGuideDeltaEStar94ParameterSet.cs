/*
 * Sets up the dE*94 parameter set for one geometry. dE is an absolute one-sided tolerance with
 * target 1, dL, dC and dH are symmetric factor tolerances of 1, and Sigma defaults to the LCh
 * value. No da or db tolerance is created. Making the set the standard for a group clears its dE
 * target, but only once a current collection exists.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaEStar94ParameterSet : SpectroGuideDeltaEColorParameterSet
    {
        /// <summary>
        /// These are public, static and writable. They are read when each set is constructed, so
        /// changing them affects only sets built afterwards, under any settings object.
        /// </summary>
        public static float MaxFailedDefault = 1;
        public static float MaxWarningDefault = 0.7f;

        public SpectroGuideDeltaEStar94ParameterSet(StandardFascade standardFascade, SpectroGuideDeltaEStar94Settings parent, InheritancePropertyCollection propertyCollection, int angle)
            : base(standardFascade, parent, propertyCollection, angle)
        {
            // dE fails above MaxFailedDefault and warns above MaxWarningDefault, which are 1 and
            // 0.7 unless changed, and its target is 1 for every angle.
            var deltaEdefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Value,
                IsSymmetric = false,
                MaxFailed = MaxFailedDefault,
                MaxWarning = MaxWarningDefault,
                Target = 1
            };
            // All three components start in factor mode and symmetric with factor 1; no MaxFailed
            // limits are set.
            var deltaLDefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true,
                Factor = 1
            };
            var deltaCdefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true,
                Factor = 1
            };
            var deltaHdefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true,
                Factor = 1
            };

            this.DeltaE = this.AddProp(new DeltaESyncDeltaEAndTargetScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), deltaEdefaults));
            this.DeltaL = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), deltaLDefaults, false));
            this.DeltaC = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), deltaCdefaults, false));
            this.DeltaH = this.AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), deltaHdefaults, false));
            this.Sigma = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
        }

        internal override void MakeStandardForGroup()
        {
            base.MakeStandardForGroup();
            // Without a current property collection, the method stops after the base reset.
            if (this.PropertyCollection.GetCurrentCollection(false) == null)
            {
                return;
            }

            if (this.DeltaE != null)
            {
                // A null target is allowed for this set type, and HasDeToleranceSet counts it as
                // not set.
                this.DeltaE.Target = null;
            }
        }
    }
}
