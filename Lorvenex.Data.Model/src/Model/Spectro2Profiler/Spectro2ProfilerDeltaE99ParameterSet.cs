/*
 * Defines delta E 99 tolerances for each measurement angle. Each parameter set builds absolute
 * scale tolerances for dE, dL, da, db, dC and dH, chooses target and failure limits by angle, and
 * adds a Lab sigma. The component tolerances share one symmetry switch. Setting IsSymmetric on any
 * of them sets it on every component of every DE99 parameter set under the same parent, and
 * adjusts each dE target to match. The settings class adds the pass/fail flags, the 45-to-0
 * parameter set and the asynchronous S-factor settings.
 */
using System.Linq;
using Lorvenex.Data.Model.LorvenexMac;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerDeltaE99ParameterSet : Spectro2ProfilerDeltaEColorParameterSet
    {
        public Spectro2ProfilerDeltaE99ParameterSet(StandardFascade standardFascade,
            Spectro2ProfilerDeltaE99Settings parent,
            InheritancePropertyCollection propertyCollection,
            int angle)
            : base(standardFascade, parent, propertyCollection, angle)
        {
            // dE starts one-sided, with a warning at 0.7 and a failure at 1.0. The component
            // scales start symmetric with no failure limit until the switch below sets one.
            var dEScale = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = false,
                MaxFailed = 1.0f,
                MaxWarning = 0.7f
            };
            var dLScale = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = true
            };
            var daScale = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = true
            };
            var dbScale = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = true
            };
            var dCScale = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = true
            };
            var dHScale = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = true
            };

            // Angles -15 and 15 get a dE target of 2.0 and a dL limit of 2.0; da and db are 2.0
            // only for -15. Angles 25, 45, 75 and 110 share a target of 1.5 and a failure of 1.0
            // on every component. Any other angle, such as the 4500 that
            // Spectro2ProfilerDeltaE99Settings passes, leaves Target and every MaxFailed at their
            // defaults.
            switch (angle)
            {
                case -15:
                    dEScale.Target = 2.0f;
                    dLScale.MaxFailed = 2.0f;
                    daScale.MaxFailed = 2.0f;
                    dbScale.MaxFailed = 2.0f;
                    dCScale.MaxFailed = 1.0f;
                    dHScale.MaxFailed = 1.0f;
                    break;
                case 15:
                    dEScale.Target = 2.0f;
                    dLScale.MaxFailed = 2.0f;
                    daScale.MaxFailed = 1.0f;
                    dbScale.MaxFailed = 1.0f;
                    dCScale.MaxFailed = 1.0f;
                    dHScale.MaxFailed = 1.0f;
                    break;
                case 25:
                case 45:
                case 75:
                case 110:
                    dEScale.Target = 1.5f;
                    dLScale.MaxFailed = 1.0f;
                    daScale.MaxFailed = 1.0f;
                    dbScale.MaxFailed = 1.0f;
                    dCScale.MaxFailed = 1.0f;
                    dHScale.MaxFailed = 1.0f;
                    break;
            }

            // The IsSymmetric setter below casts DeltaE to
            // DeltaESyncDeltaEWithSymmetricScaleTolerance and each component to
            // Spectro2ProfilerDeltaE99ScaleTolerance. Changing these types makes those casts
            // throw.
            DeltaE =   AddProp(new DeltaESyncDeltaEWithSymmetricScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), dEScale));
            DeltaL = AddProp(new Spectro2ProfilerDeltaE99ScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), dLScale));
            DeltaA = AddProp(new Spectro2ProfilerDeltaE99ScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), daScale));
            DeltaB =  AddProp(new Spectro2ProfilerDeltaE99ScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), dbScale));
            DeltaC = AddProp(new Spectro2ProfilerDeltaE99ScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), dCScale));
            DeltaH = AddProp(new Spectro2ProfilerDeltaE99ScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), dHScale));
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLab));
        }
    }

    /// <summary>
    /// Component tolerance whose symmetry flag is shared across the DE99 parameter sets of one
    /// parent. ParameterSet is kept so the setter can reach those sibling sets.
    /// </summary>
    public class Spectro2ProfilerDeltaE99ScaleTolerance : InheritancePropertyScaleTolerance
    {
        public Spectro2ProfilerDeltaEColorParameterSet ParameterSet { get; private set; }

        public Spectro2ProfilerDeltaE99ScaleTolerance(Spectro2ProfilerDeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue) : base(parent.PropertyCollection, identifier, defaultValue, true, true, true, true, false)
        {
            ParameterSet = parent;
        }

        public override bool? IsSymmetric
        {
            get => base.IsSymmetric;
            set
            {
                // Setting any one component updates every DE99 set under the parent. Each
                // component receives the value through SetIsSymmetric, and each dE target is
                // adjusted by ChangeTargetFromSyncValue. The getter reads only this component, so
                // the components stay equal only through this loop. This property itself changes
                // only if its own set is among Parent.Children.
                foreach (var parameterSet in ParameterSet.Parent.Children.OfType<Spectro2ProfilerDeltaE99ParameterSet>())
                {
                    ((Spectro2ProfilerDeltaE99ScaleTolerance)parameterSet.DeltaL).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaE99ScaleTolerance)parameterSet.DeltaA).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaE99ScaleTolerance)parameterSet.DeltaB).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaE99ScaleTolerance)parameterSet.DeltaC).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaE99ScaleTolerance)parameterSet.DeltaH).SetIsSymmetric(value);
                    ((DeltaESyncDeltaEWithSymmetricScaleTolerance)parameterSet.DeltaE).ChangeTargetFromSyncValue(value);
                }
            }
        }

        /// <summary>
        /// Writes the base property directly; assigning IsSymmetric here would re-enter the
        /// overriding setter and loop without end.
        /// </summary>
        private void SetIsSymmetric(bool? value)
        {
            base.IsSymmetric = value;
        }

        protected override void OnSetSymmetricValues(ScaleTolerance currentProperty, bool? value)
        {
            // Turning symmetry on drops the lower limits: MinFailed becomes NaN and MinWarning
            // becomes null. False or null leaves them unchanged.
            if (value.HasValue && value.Value)
            {
                currentProperty.MinFailed = float.NaN;
                currentProperty.MinWarning = null;
            }
        }
    }

    public class Spectro2ProfilerDeltaE99Settings : Spectro2ProfilerDeltaEColorSettings
    {
        public Spectro2ProfilerDeltaE99Settings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection) : base(standardFascade, propertyCollection, true, true, true, true)
        {
            PassFaildE = AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            PassFaildLabCh = AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));

            // This constructor creates only the 45-to-0 set, and 4500 must resolve in
            // CreateSpectro2ProfilerIdFromAngle or construction throws.
            Dir45To0 = Add(new Spectro2ProfilerDeltaE99ParameterSet(StandardFascade, this, propertyCollection, 4500));
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());
            SFactorsSettings = Add(new Spectro2ProfilerSFactorsAsyncSettings(StandardFascade, this, propertyCollection));
        }
    }
}
