/*
 * Sets up the CMC colour tolerances for the instrument. The settings object adds the pass/fail
 * flags, one parameter set for angle 4500 and the S-factor settings, all sharing one property
 * collection. Each parameter set builds default scale tolerances and registers them with AddProp.
 * When a group standard is made, the parameter set runs the base step first and then clears its
 * own dE target.
 */
using System.Linq;
using Lorvenex.Data.Model.LorvenexMac;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    /// <summary>
    /// CMC defaults for one angle: an absolute dE with a target of 1.0, plus factor weights for L,
    /// C and H.
    /// </summary>
    public class Spectro2ProfilerDeltaECmcParameterSet : Spectro2ProfilerDeltaEColorParameterSet
    {
        /// <summary>
        /// The angle goes to the base constructor, which maps it to a collection id and throws
        /// ArgumentException for an angle it does not know.
        /// </summary>
        public Spectro2ProfilerDeltaECmcParameterSet(StandardFascade standardFascade,
            Spectro2ProfilerDeltaECmcSettings parent,
            InheritancePropertyCollection propertyCollection,
            int angle)
            : base(standardFascade, parent, propertyCollection, angle)
        {
            // The warning limit of 0.7 is below the failure limit of 1.0, so a rising dE crosses
            // the warning limit first.
            var dEScale = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = false,
                MaxFailed = 1.0f,
                MaxWarning = 0.7f,
                Target = 1.0f
            };

            // The lightness factor is 2.0 while chroma and hue stay at 1.0, so lightness gets
            // twice their weight.
            var dLScale = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true,
                Factor = 2.0f
            };
            var dCScale = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true,
                Factor = 1.0f
            };
            var dHScale = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true,
                Factor = 1.0f
            };

            // dE uses the target-syncing tolerance. L, C and H use the factor-syncing one with
            // false as the last argument, wired the same way as the dE2000 set.
            DeltaE = AddProp(new DeltaESyncDeltaEAndTargetScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), dEScale));
            DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), dLScale, false));
            DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), dCScale, false));
            DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), dHScale, false));
            // Sigma takes the LCh range because only L, C and H tolerances are created. No a or b
            // tolerance is assigned here.
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
        }

        /// <summary>
        /// Clears the dE target after the base standardisation, but only when a current collection
        /// is present.
        /// </summary>
        internal override void MakeStandardForGroup()
        {
            base.MakeStandardForGroup();
            if (PropertyCollection.GetCurrentCollection(false) == null)
                return;
            if (DeltaE != null)
            {
                DeltaE.Target = null;
            }
        }
    }

    public class Spectro2ProfilerDeltaECmcSettings : Spectro2ProfilerDeltaEColorSettings
    {
        /// <summary>
        /// dE alone decides pass or fail by default; Lab/LCh pass/fail starts off.
        /// </summary>
        public Spectro2ProfilerDeltaECmcSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection) : base(standardFascade, propertyCollection, true, true, true, true)
        {
            PassFaildE = AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            PassFaildLabCh = AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
            // Only one parameter set is created, for angle 4500. Any other geometry needs its own
            // Add here.
            Dir45To0 = Add(new Spectro2ProfilerDeltaECmcParameterSet(StandardFascade, this, propertyCollection, 4500));
            // This must follow the Add above, because it copies only the DeltaEColorParameterSet
            // children that already exist.
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());
            // CMC uses the synchronous S-factor settings with true as the last argument, as dE2000
            // does, not the async ones used by dE99 and dE99o.
            SFactorsSettings = Add(new Spectro2ProfilerSFactorsSettings(StandardFascade, this, propertyCollection, true));
        }
    }
}
