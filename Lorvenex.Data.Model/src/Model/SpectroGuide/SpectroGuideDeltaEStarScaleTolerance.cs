/*
 * Holds one ΔE* component tolerance of a parameter set. Changing its symmetry changes all five
 * components of every ΔE* set under the same settings. Changing a failure limit recomputes the
 * matching warning limit from ΔE's warning-to-failure ratio.
 */
using System.Linq;

namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaEStarScaleTolerance : InheritancePropertyScaleTolerance
    {
        public SpectroGuideDeltaEColorParameterSet ParameterSet { get; private set; }

        public SpectroGuideDeltaEStarScaleTolerance(SpectroGuideDeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue)
            : base(parent.PropertyCollection, identifier, defaultValue, true, true, true, true, false)
        {
            ParameterSet = parent;
        }

        public override bool? IsSymmetric
        {
            get => base.IsSymmetric;
            set
            {
                // Each sibling is updated through the private base setter rather than this
                // override, so the loop never re-enters itself. Every set's DeltaE must be a
                // DeltaESyncDeltaEWithSymmetricScaleTolerance so that its target can follow.
                foreach (SpectroGuideDeltaEStarParameterSet set in ParameterSet.Parent.Children.OfType<SpectroGuideDeltaEStarParameterSet>())
                {
                    ((SpectroGuideDeltaEStarScaleTolerance)set.DeltaL).SetIsSymmetric(value);
                    ((SpectroGuideDeltaEStarScaleTolerance)set.DeltaA).SetIsSymmetric(value);
                    ((SpectroGuideDeltaEStarScaleTolerance)set.DeltaB).SetIsSymmetric(value);
                    ((SpectroGuideDeltaEStarScaleTolerance)set.DeltaC).SetIsSymmetric(value);
                    ((SpectroGuideDeltaEStarScaleTolerance)set.DeltaH).SetIsSymmetric(value);
                    (set.DeltaE as DeltaESyncDeltaEWithSymmetricScaleTolerance).ChangeTargetFromSyncValue(value);
                }
            }
        }

        public override float? MaxFailed
        {
            get => base.MaxFailed;
            set
            {
                base.MaxFailed = value;
                // With ΔE at warning 0.7 and failure 1, setting failure 2 gives warning 0.7 × 2 /
                // 1 = 1.4. A null value or a null ΔE limit gives a null warning.
                MaxWarning = (ParameterSet.DeltaE.MaxWarning * value) / ParameterSet.DeltaE.MaxFailed;
            }
        }

        public override float? MinFailed
        {
            get => base.MinFailed;
            set
            {
                base.MinFailed = value;
                // The ratio again comes from ΔE's maximum limits, so with the defaults a lower
                // failure of -2 gives a lower warning of -1.4.
                MinWarning = (ParameterSet.DeltaE.MaxWarning * value) / ParameterSet.DeltaE.MaxFailed;
            }
        }


        private void SetIsSymmetric(bool? value)
        {
            base.IsSymmetric = value;
        }

        protected override void OnSetSymmetricValues(ScaleTolerance currentProperty, bool? value)
        {
            // Only true clears the lower limits; false or null leaves them unchanged.
            if (value.HasValue && value.Value)
            {
                currentProperty.MinFailed = float.NaN;
                currentProperty.MinWarning = null;
            }
        }
    }
}
