/*
 * Sets up the tolerance defaults for one measurement geometry in the DeltaE 99 scheme and keeps
 * the symmetry flag of its component tolerances in step across all sibling parameter sets. The
 * constructor builds a ScaleTolerance default for dE and for each of dL, da, db, dC and dH,
 * adjusts some of them by angle, and registers them as inheritable properties. The component
 * tolerances are SpectroGuideDeltaE99ScaleTolerance instances. Their IsSymmetric setter walks the
 * parent's children, so a change made on one angle reaches every DeltaE 99 set under the same
 * settings object and also retargets each set's dE.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    using System.Linq;

    public class SpectroGuideDeltaE99ParameterSet : SpectroGuideDeltaEColorParameterSet
    {
        /// <summary>
        /// The base constructor first resolves the angle to a property-collection id and throws
        /// ArgumentException for an angle it does not recognise, so in that case none of the
        /// defaults below are built.
        /// </summary>
        public SpectroGuideDeltaE99ParameterSet(StandardFascade standardFascade, SpectroGuideDeltaE99Settings parent, InheritancePropertyCollection propertyCollection, int angle)
            : base(standardFascade, parent, propertyCollection, angle)
        {

            // dE is limited by absolute values and is one-sided: it fails above 1 and warns above
            // 0.7. Only the angle switch gives it a Target.
            var deltaEdefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Value,
                IsSymmetric = false,
                MaxFailed = 1,
                MaxWarning = 0.7f
            };
            // The five component tolerances start in factor mode and symmetric, with no limits;
            // only the switch gives them a MaxFailed.
            var deltaLDefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true
            };
            var deltaAdefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true
            };
            var deltaBdefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true
            };
            var deltaCdefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true
            };
            var deltaHdefaults = new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Factor,
                IsSymmetric = true
            };

            // Angles without a case leave the dE Target and every component MaxFailed unset. For
            // example, angle -15 gives dE Target 2, MaxFailed 2 for dL, da and db, and 1 for dC
            // and dH. Angle 15 differs only in giving da and db 1. Angles 25, 45, 75 and 110 all
            // give Target 1.5 and MaxFailed 1 for every component.
            switch (angle)
            {
                case -15:
                    deltaEdefaults.Target = 2;
                    deltaLDefaults.MaxFailed = 2;
                    deltaAdefaults.MaxFailed = 2;
                    deltaBdefaults.MaxFailed = 2;
                    deltaCdefaults.MaxFailed = 1;
                    deltaHdefaults.MaxFailed = 1;
                    break;
                case 15:
                    deltaEdefaults.Target = 2;
                    deltaLDefaults.MaxFailed = 2;
                    deltaAdefaults.MaxFailed = 1;
                    deltaBdefaults.MaxFailed = 1;
                    deltaCdefaults.MaxFailed = 1;
                    deltaHdefaults.MaxFailed = 1;
                    break;
                case 25:
                    deltaEdefaults.Target = 1.5f;
                    deltaLDefaults.MaxFailed = 1;
                    deltaAdefaults.MaxFailed = 1;
                    deltaBdefaults.MaxFailed = 1;
                    deltaCdefaults.MaxFailed = 1;
                    deltaHdefaults.MaxFailed = 1;
                    break;
                case 45:
                    deltaEdefaults.Target = 1.5f;
                    deltaLDefaults.MaxFailed = 1;
                    deltaAdefaults.MaxFailed = 1;
                    deltaBdefaults.MaxFailed = 1;
                    deltaCdefaults.MaxFailed = 1;
                    deltaHdefaults.MaxFailed = 1;
                    break;
                case 75:
                    deltaEdefaults.Target = 1.5f;
                    deltaLDefaults.MaxFailed = 1;
                    deltaAdefaults.MaxFailed = 1;
                    deltaBdefaults.MaxFailed = 1;
                    deltaCdefaults.MaxFailed = 1;
                    deltaHdefaults.MaxFailed = 1;
                    break;
                case 110:
                    deltaEdefaults.Target = 1.5f;
                    deltaLDefaults.MaxFailed = 1;
                    deltaAdefaults.MaxFailed = 1;
                    deltaBdefaults.MaxFailed = 1;
                    deltaCdefaults.MaxFailed = 1;
                    deltaHdefaults.MaxFailed = 1;
                    break;
            }

            // dE uses the symmetric-syncing tolerance type because the component IsSymmetric
            // setter casts each set's DeltaE to it and calls ChangeTargetFromSyncValue.
            this.DeltaE = this.AddProp(new DeltaESyncDeltaEWithSymmetricScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dE), deltaEdefaults));
            this.DeltaL = this.AddProp(new SpectroGuideDeltaE99ScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dL), deltaLDefaults));
            this.DeltaA = this.AddProp(new SpectroGuideDeltaE99ScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_da), deltaAdefaults));
            this.DeltaB = this.AddProp(new SpectroGuideDeltaE99ScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_db), deltaBdefaults));
            this.DeltaC = this.AddProp(new SpectroGuideDeltaE99ScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dC), deltaCdefaults));
            this.DeltaH = this.AddProp(new SpectroGuideDeltaE99ScaleTolerance(this, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_dH), deltaHdefaults));
            // Sigma defaults to the Lab value; CalculateDe in the settings base compares it with
            // NumberRange.SigmaLab and passes the result on as a flag.
            this.Sigma = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_Sigma), NumberRange.SigmaLab));
        }
    }

    /// <summary>
    /// This component tolerance shares its symmetry setting across all DeltaE 99 parameter sets
    /// under one parent, and it drops the lower limits when symmetry is switched on.
    /// </summary>
    public class SpectroGuideDeltaE99ScaleTolerance : InheritancePropertyScaleTolerance
    {
        public SpectroGuideDeltaEColorParameterSet ParameterSet { get; private set; }

        public SpectroGuideDeltaE99ScaleTolerance(SpectroGuideDeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue)
            : base(parent.PropertyCollection, identifier, defaultValue, true, true, true, true, false)
        {
            this.ParameterSet = parent;
        }

        public override bool? IsSymmetric
        {
            get
            {
                return base.IsSymmetric;
            }
            set
            {
                // Setting IsSymmetric on any one component applies the value to dL, da, db, dC and
                // dH of every DeltaE 99 sibling, this set included, and then lets each sibling's
                // dE adjust its target. The casts expect every sibling to have been built by the
                // constructor above.
                foreach (var otherParams in this.ParameterSet.Parent.Children
                                                .OfType<SpectroGuideDeltaE99ParameterSet>())
                {
                    ((SpectroGuideDeltaE99ScaleTolerance)otherParams.DeltaL).SetIsSymmetric(value);
                    ((SpectroGuideDeltaE99ScaleTolerance)otherParams.DeltaA).SetIsSymmetric(value);
                    ((SpectroGuideDeltaE99ScaleTolerance)otherParams.DeltaB).SetIsSymmetric(value);
                    ((SpectroGuideDeltaE99ScaleTolerance)otherParams.DeltaC).SetIsSymmetric(value);
                    ((SpectroGuideDeltaE99ScaleTolerance)otherParams.DeltaH).SetIsSymmetric(value);
                    ((DeltaESyncDeltaEWithSymmetricScaleTolerance)otherParams.DeltaE).ChangeTargetFromSyncValue(value);
                }
            }
        }

        /// <summary>
        /// This writes the base property directly. Going through the overridden setter here would
        /// restart the loop over the siblings for each component and never end.
        /// </summary>
        private void SetIsSymmetric(bool? value)
        {
            base.IsSymmetric = value;
        }

        /// <summary>
        /// When symmetry turns on, the lower failure limit becomes NaN and the lower warning limit
        /// becomes null, so only the upper limits remain. A false or null value leaves both
        /// untouched.
        /// </summary>
        protected override void OnSetSymmetricValues(ScaleTolerance currentProperty, bool? value)
        {
            if (value.HasValue && value.Value == true)
            {
                currentProperty.MinFailed = float.NaN;
                currentProperty.MinWarning = null;
            }
        }
    }
}
