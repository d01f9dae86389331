/*
 * Keeps the warning limits of a delta E star component in step with its angle's overall dE. When a
 * failed limit is set and the settings do not allow direct warning input, the matching warning is
 * recomputed from the dE warning-to-failed ratio. Changing symmetry on any component applies it to
 * every component of every angle and updates each dE target.
 */
using System.Linq;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEStarScaleTolerance : InheritancePropertyScaleTolerance
    {
        public DeltaEColorParameterSet ParameterSet { get; private set; }

        public DeltaEStarScaleTolerance(DeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue)
            : base(parent.PropertyCollection, identifier, defaultValue, true, true, true, true, false)
        {
            this.ParameterSet = parent;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has only a MaxFailed limit.
        /// </summary>
        public override bool? IsSymmetric
        {
            get { return base.IsSymmetric; }
            set
            {
                // The value goes to all five components of every DeltaEStarParameterSet under the
                // same settings, this one included, so the flag cannot differ between components.
                // The private SetIsSymmetric writes the base property directly, so this loop is
                // not re-entered.
                foreach (DeltaEStarParameterSet item in this.ParameterSet.Parent.Children.OfType<DeltaEStarParameterSet>())
                {
                    ((DeltaEStarScaleTolerance)item.DeltaL).SetIsSymmetric(value);
                    ((DeltaEStarScaleTolerance)item.DeltaA).SetIsSymmetric(value);
                    ((DeltaEStarScaleTolerance)item.DeltaB).SetIsSymmetric(value);
                    ((DeltaEStarScaleTolerance)item.DeltaC).SetIsSymmetric(value);
                    ((DeltaEStarScaleTolerance)item.DeltaH).SetIsSymmetric(value);
                    ((DeltaESyncDeltaEWithSymmetricScaleTolerance)item.DeltaE).ChangeTargetFromSyncValue(value);
                }
            }
        }

        public override float? MaxFailed
        {
            get
            {
                return base.MaxFailed;
            }
            set
            {
                base.MaxFailed = value;
                var syncActive = !((DeltaEStarSettings)this.ParameterSet.Parent).CanUserSetWarningsDirectly.Value;
                if (syncActive)
                {
                    // Warning = dE MaxWarning × value / dE MaxFailed. With dE limits of 0.7 and
                    // 1.0, setting MaxFailed to 2.0 gives a MaxWarning of 1.4, and a null value
                    // yields a null warning.
                    this.MaxWarning = this.ParameterSet.DeltaE.MaxWarning * value / this.ParameterSet.DeltaE.MaxFailed;
                }
            }
        }

        public override float? MinFailed
        {
            get
            {
                return base.MinFailed;
            }
            set
            {
                base.MinFailed = value;
                var syncActive = !((DeltaEStarSettings)this.ParameterSet.Parent).CanUserSetWarningsDirectly.Value;
                if (syncActive)
                {
                    // The lower warning uses the same dE ratio, scaled by the new MinFailed.
                    this.MinWarning = this.ParameterSet.DeltaE.MaxWarning * value / this.ParameterSet.DeltaE.MaxFailed;
                }
            }
        }

        private void SetIsSymmetric(bool? value)
        {
            base.IsSymmetric = value;
        }

        protected override void OnSetSymmetricValues(ScaleTolerance currentProperty, bool? value)
        {
            // In symmetric mode only the upper limits count, so the lower failed limit becomes NaN
            // and the lower warning is cleared. False or null leaves both untouched.
            if (value.HasValue && value.Value)
            {
                currentProperty.MinFailed = float.NaN;
                currentProperty.MinWarning = default(float?);
            }
        }
    }
}
