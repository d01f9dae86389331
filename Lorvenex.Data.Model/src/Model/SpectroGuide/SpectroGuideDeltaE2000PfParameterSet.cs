/*
 * Builds the per-angle parameter set for the DeltaE 2000 pass/fail settings. The constructor seeds
 * dE, dL, dC and dH with default scale tolerances, adds a Sigma float property, and registers each
 * one through AddProp. MakeStandardForGroup runs the base group reset and then clears the dE
 * target.
 */
using System.Linq;
using Lorvenex.Data.Model.LorvenexMac;

namespace Lorvenex.Data.Model.SpectroGuide
{
    /// <summary>
    /// The parameter set of an SpectroGuideDeltaE2000PfSettings for a spectrum and an angle
    /// </summary>
    public class SpectroGuideDeltaE2000PfParameterSet : SpectroGuideDeltaEColorParameterSet
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">the parent of the parameter set settings</param>
        public SpectroGuideDeltaE2000PfParameterSet(StandardFascade standardFascade, SpectroGuideDeltaE2000PfSettings parent, InheritancePropertyCollection propertyCollection, int angle)
            : base(standardFascade,parent, propertyCollection, angle)
        {
            // The dE default is an asymmetric sum tolerance with MaxWarning 0.7 below MaxFailed 1
            // and a Target of 1.0.
            var e = new ScaleTolerance { Mode = ScaleToleranceMode.Sum, IsSymmetric = false, MaxFailed = 1, MaxWarning = 0.7F, Target = 1.0F };
            // dL, dC and dH get identical symmetric difference tolerances with factor 1. Each is a
            // separate instance, so editing one does not alter the others.
            var l = new ScaleTolerance { Mode = ScaleToleranceMode.Differences, IsSymmetric = true, Factor = 1F };
            var c = new ScaleTolerance { Mode = ScaleToleranceMode.Differences, IsSymmetric = true, Factor = 1F };
            var h = new ScaleTolerance { Mode = ScaleToleranceMode.Differences, IsSymmetric = true, Factor = 1F };

            DeltaE = AddProp(new DeltaESyncDeltaEAndTargetScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), e));
            DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), l, false));
            DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), c, false));
            DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), h, false));

            // Sigma is created directly on PropertyCollection as a plain float property, not
            // through a synced tolerance wrapper like the four deltas.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));          
        }

        internal override void MakeStandardForGroup()
        {
            base.MakeStandardForGroup();
            // The base reset always runs first. When there is no current collection, the method
            // stops there and the dE target is left as it is.
            if (PropertyCollection.GetCurrentCollection(false) == null)
            {
                return;
            }

            if (DeltaE != null)
            {
                // Only the dE target is cleared; the dL, dC and dH tolerances keep their values.
                DeltaE.Target = null;
            }
        }
    }
}
