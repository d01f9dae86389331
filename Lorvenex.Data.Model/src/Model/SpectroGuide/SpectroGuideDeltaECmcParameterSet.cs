/*
 * Sets up the CMC parameter set for one geometry. dE is an absolute one-sided tolerance with
 * target 1, and dL, dC and dH are symmetric factor tolerances. No da or db tolerance is created,
 * and Sigma defaults to the LCh value. When the set is made the standard for a group, it clears
 * its dE target, but only once a current collection exists.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaECmcParameterSet : SpectroGuideDeltaEColorParameterSet
    {
        public SpectroGuideDeltaECmcParameterSet(StandardFascade standardFascade, SpectroGuideDeltaECmcSettings parent, InheritancePropertyCollection propertyCollection, int angle)
            : base(standardFascade, parent, propertyCollection, angle)
        {
            // dE fails above 1 and warns above 0.7. Unlike the DeltaE 99 set, its target is fixed
            // at 1 for every angle.
            var deltaEdefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Value,
                IsSymmetric = false,
                MaxFailed = 1,
                MaxWarning = 0.7f,
                Target = 1
            };
            // dL starts at factor 2, while dC and dH start at factor 1; no MaxFailed limits are
            // set for the components.
            var deltaLDefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true,
                Factor = 2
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

        /// <summary>
        /// The base reset runs first. Without a current property collection there is nothing to
        /// clear, so the method stops there.
        /// </summary>
        internal override void MakeStandardForGroup()
        {
            base.MakeStandardForGroup();
            if (this.PropertyCollection.GetCurrentCollection(false) == null)
            {
                return;
            }

            if (this.DeltaE != null)
            {
                // A null target is accepted because AllowDeltaETargetNullValue returns true in
                // SpectroGuideDeltaEColorParameterSet. HasDeToleranceSet then counts this set's dE
                // target as not set.
                this.DeltaE.Target = null;
            }
        }
    }
}
