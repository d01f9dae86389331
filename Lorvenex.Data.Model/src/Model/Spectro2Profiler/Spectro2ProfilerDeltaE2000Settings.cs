/*
 * Builds the delta E 2000 tolerance settings. The settings object creates the pass/fail flags, one
 * parameter set for the 45-to-0 geometry and the S-factor settings. Each parameter set stores
 * default dE, dL, dC, dH and Sigma tolerances in the shared inheritance property collection. When
 * a set becomes a group standard, its dE target is cleared.
 */
using System.Linq;
using Lorvenex.Data.Model.LorvenexMac;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerDeltaE2000ParameterSet : Spectro2ProfilerDeltaEColorParameterSet
    {
        public Spectro2ProfilerDeltaE2000ParameterSet(
            StandardFascade standardFascade,
            Spectro2ProfilerDeltaE2000Settings parent,
            InheritancePropertyCollection propertyCollection,
            int angle)
            : base(standardFascade, parent, propertyCollection, angle)
        {
            // dE gets absolute, one-sided limits, with a warning at 0.7 and a failure at 1.0, plus
            // a target of 1.0.
            var dEScale = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = false,
                MaxFailed = 1.0f,
                MaxWarning = 0.7f,
                Target = 1.0f
            };

            // dL, dC and dH are symmetric and are given as a factor of 1.0 rather than as absolute
            // limits.
            var dLScale = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true,
                Factor = 1.0f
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

            // Each property is built against this set and registered through AddProp, whose return
            // value fills the typed field. Sigma defaults to the LCh sigma, not the Lab sigma that
            // the DE99 sets use.
            DeltaE = AddProp(new DeltaESyncDeltaEAndTargetScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), dEScale));
            DeltaL = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), dLScale, false));
            DeltaC = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), dCScale, false));
            DeltaH = AddProp(new DeltaESyncFactorScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), dHScale, false));
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLCH));
        }

        internal override void MakeStandardForGroup()
        {
            base.MakeStandardForGroup();
            // Returns early when GetCurrentCollection(false) gives no collection, so the dE target
            // is cleared only when one exists.
            if (PropertyCollection.GetCurrentCollection(false) == null)
                return;
            if (DeltaE != null)
            {
                DeltaE.Target = null;
            }
        }
    }

    public class Spectro2ProfilerDeltaE2000Settings : Spectro2ProfilerDeltaEColorSettings
    {
        public Spectro2ProfilerDeltaE2000Settings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection) : base(standardFascade, propertyCollection, true, true, true, true)
        {
            PassFaildE = AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            PassFaildLabCh = AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
            // The value 4500 must equal NumberRange.Id_ColorParameterSets45To0.Id, or
            // CreateSpectro2ProfilerIdFromAngle throws during construction.
            Dir45To0 = Add(new Spectro2ProfilerDeltaE2000ParameterSet(StandardFascade, this, propertyCollection, 4500));
            // Runs after Dir45To0 is added and before the S-factor settings, so only the children
            // present at this point are copied into AngleChildren.
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());
            SFactorsSettings = Add(new Spectro2ProfilerSFactorsSettings(StandardFascade, this, propertyCollection, true));
        }
    }
}
