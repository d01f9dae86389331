/*
 * Defines the ΔE 2000 tolerance settings. One class is a parameter set per measurement angle,
 * holding dE, dL, dC and dH tolerances and a sigma value. The other builds six of these sets and
 * adds a dE pass/fail flag and S-factor settings. Each parameter set registers its properties
 * through AddProp on its PropertyCollection.
 */
using Lorvenex.Data.Common;
using Lorvenex.Data.Model.LorvenexMac;
using System.Linq;

namespace Lorvenex.Data.Model
{
    public class DeltaE2000ParameterSet : DeltaEColorParameterSet
    {
        public DeltaE2000ParameterSet(StandardFascade standardFascade, DeltaE2000Settings parent, int angle)
            : base(standardFascade, parent, angle)
        {
            // dE is asymmetric and measured as a percentage of the master: the warning limit of
            // 0.7 sits below the failing limit of 1.0, and the target is 1.0.
            var deltaEScaleTolerance = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.PercentageOfMaster,
                IsSymmetric = false,
                MaxFailed = 1.0F,
                MaxWarning = 0.7F,
                Target = 1.0f
            };
            // dL, dC and dH each start from an identical symmetric absolute-value default with a
            // factor of 1.0.
            var deltaLScaleTolerance = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.AbsoluteValue,
                IsSymmetric = true,
                Factor = 1.0f
            };
            var deltaCScaleTolerance = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.AbsoluteValue,
                IsSymmetric = true,
                Factor = 1.0f
            };
            var deltaHScaleTolerance = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.AbsoluteValue,
                IsSymmetric = true,
                Factor = 1.0f
            };

            // dE uses a dedicated sync property bound to this parameter set, while the other
            // deltas and sigma are registered on PropertyCollection.
            DeltaE = AddProp(new DeltaESyncDeltaEScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), deltaEScaleTolerance));
            DeltaL = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), deltaLScaleTolerance, true, true, true, true, false));
            DeltaC = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), deltaCScaleTolerance, true, true, true, true, false));
            DeltaH = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), deltaHScaleTolerance, true, true, true, true, false));
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
        }

        /// <summary>
        /// Applies the base group-standard conversion, then clears the dE target, but only when a
        /// current property collection exists; with none, the target is left untouched.
        /// </summary>
        internal override void MakeStandardForGroup()
        {
            base.MakeStandardForGroup();
            if (PropertyCollection.GetCurrentCollection(false) == null)
            {
                return;
            }
            if (DeltaE != null)
            {
                DeltaE.Target = null;
            }
        }
    }
    public class DeltaE2000Settings : DeltaEColorSettings
    {
        public DeltaE2000Settings(StandardFascade standardFascade)
            : base(standardFascade)
        {
            // Six parameter sets, one per angle from -15 to 110, are added in this order, which is
            // also the order they take in AngleChildren.
            AngleMinus15 = Add(new DeltaE2000ParameterSet(StandardFascade, this, -15));
            Angle15 = Add(new DeltaE2000ParameterSet(StandardFascade, this, 15));
            Angle25 = Add(new DeltaE2000ParameterSet(StandardFascade, this, 25));
            Angle45 = Add(new DeltaE2000ParameterSet(StandardFascade, this, 45));
            Angle75 = Add(new DeltaE2000ParameterSet(StandardFascade, this, 75));
            Angle110 = Add(new DeltaE2000ParameterSet(StandardFascade, this, 110));
            // Must run after the six Add calls, because it snapshots the DeltaEColorParameterSet
            // children present at this moment; sets added later are not included.
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>().ToList());
            // The dE pass/fail flag is stored on the root collection rather than on any one
            // angle's collection, with a default of true.
            PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection,
                new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            SFactorsSettings = Add(new SFactorsSettings(StandardFascade, this, StandardFascade.RootCollection, true));
        }
    }
}
