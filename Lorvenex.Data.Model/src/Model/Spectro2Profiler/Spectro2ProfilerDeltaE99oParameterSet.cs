/*
 * Sets up the DE99o variant along the same lines as DE99. It builds absolute tolerances for dE and
 * the five components, applies angle-based defaults, adds a Lab sigma, and shares one symmetry
 * switch across every DE99o parameter set of a parent. The settings class adds the pass/fail
 * flags, the 45-to-0 parameter set and the asynchronous S-factor settings.
 */
using System.Linq;
using Lorvenex.Data.Model.LorvenexMac;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerDeltaE99oParameterSet : Spectro2ProfilerDeltaEColorParameterSet
    {
        public Spectro2ProfilerDeltaE99oParameterSet(StandardFascade standardFascade,
            Spectro2ProfilerDeltaE99oSettings parent,
            InheritancePropertyCollection propertyCollection,
            int angle)
            : base(standardFascade, parent, propertyCollection, angle)
        {
            // dE starts one-sided, with a warning at 0.7, a failure at 1.0 and no target. The
            // component scales start symmetric with no failure limit.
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

            // Only angles 92, 108 and 4500 get defaults: a dE target of 1.5 and a failure of 1.0
            // on each component. The settings class passes 4500, so Dir45To0 receives these
            // values; any other angle keeps the unset defaults.
            switch (angle)
            {
                case 92:
                case 108:
                case 4500:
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
            // Spectro2ProfilerDeltaE99oScaleTolerance. Changing these types makes those casts
            // throw.
            DeltaE = AddProp(new DeltaESyncDeltaEWithSymmetricScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), dEScale));
            DeltaL = AddProp(new Spectro2ProfilerDeltaE99oScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), dLScale));
            DeltaA = AddProp(new Spectro2ProfilerDeltaE99oScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), daScale));
            DeltaB = AddProp(new Spectro2ProfilerDeltaE99oScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), dbScale));
            DeltaC = AddProp(new Spectro2ProfilerDeltaE99oScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), dCScale));
            DeltaH = AddProp(new Spectro2ProfilerDeltaE99oScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), dHScale));
            Sigma = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLab));
        }
    }

    /// <summary>
    /// Shares symmetry the same way as the DE99 tolerance, but filters for DE99o parameter sets, so
    /// a change here never reaches DE99 sets.
    /// </summary>
    public class Spectro2ProfilerDeltaE99oScaleTolerance : InheritancePropertyScaleTolerance
    {
        public Spectro2ProfilerDeltaEColorParameterSet ParameterSet { get; private set; }
        public Spectro2ProfilerDeltaE99oScaleTolerance(Spectro2ProfilerDeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue) : base(parent.PropertyCollection, identifier, defaultValue, true, true, true, true, false)
        {
            ParameterSet = parent;
        }

        public override bool? IsSymmetric
        {
            get => base.IsSymmetric;
            set
            {
                // For every DE99o set under the parent, each component's symmetry is set directly
                // and the dE target follows the new value. The getter reads only this component,
                // so the components stay aligned only through this loop.
                foreach (var parameterSet in ParameterSet.Parent.Children.OfType<Spectro2ProfilerDeltaE99oParameterSet>())
                {
                    ((Spectro2ProfilerDeltaE99oScaleTolerance) parameterSet.DeltaL).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaE99oScaleTolerance) parameterSet.DeltaA).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaE99oScaleTolerance) parameterSet.DeltaB).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaE99oScaleTolerance) parameterSet.DeltaC).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaE99oScaleTolerance) parameterSet.DeltaH).SetIsSymmetric(value);
                    ((DeltaESyncDeltaEWithSymmetricScaleTolerance) parameterSet.DeltaE).ChangeTargetFromSyncValue(value);
                }
            }
        }

        /// <summary>
        /// Bypasses the override so the call does not re-enter the setter that updates every set.
        /// </summary>
        private void SetIsSymmetric(bool? value)
        {
            base.IsSymmetric = value;
        }

        protected override void OnSetSymmetricValues(ScaleTolerance currentProperty, bool? value)
        {
            // Turning symmetry on clears the lower limits: MinFailed becomes NaN and MinWarning
            // becomes null. Off or null changes nothing here.
            if (value.HasValue && value.Value)
            {
                currentProperty.MinFailed = float.NaN;
                currentProperty.MinWarning = null;
            }
        }
    }

    public class Spectro2ProfilerDeltaE99oSettings : Spectro2ProfilerDeltaEColorSettings
    {
        public Spectro2ProfilerDeltaE99oSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection) : base(standardFascade, propertyCollection, true, true, true, true)
        {
            PassFaildE = AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            PassFaildLabCh = AddProp<InheritancePropertyBool>(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));

            // 4500 is one of the angles with populated defaults above, and it must also map to a
            // known id in CreateSpectro2ProfilerIdFromAngle.
            Dir45To0 = Add(new Spectro2ProfilerDeltaE99oParameterSet(StandardFascade, this, propertyCollection, 4500));
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());
            // Unlike DE2000, both DE99 variants use the asynchronous S-factor settings type.
            SFactorsSettings = Add(new Spectro2ProfilerSFactorsAsyncSettings(StandardFascade, this, propertyCollection));
        }
    }
}
