/*
 * Provides the component tolerance for DeltaEh parameter sets. Its IsSymmetric setting is shared
 * by every DeltaEh sibling under the same parent, and it removes the lower limits when symmetry is
 * switched on.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    using System.Linq;

    public class SpectroGuideDeltaEhScaleTolerance : InheritancePropertyScaleTolerance
    {
        public SpectroGuideDeltaEColorParameterSet ParameterSet { get; private set; }

        public SpectroGuideDeltaEhScaleTolerance(SpectroGuideDeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue)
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
                // Applies the value to dL, da, db, dC and dH of each DeltaEh sibling, this set
                // included, and then lets each sibling's dE react through
                // ChangeTargetFromSyncValue.
                foreach (var otherParams in this.ParameterSet.Parent.Children
                                                .OfType<SpectroGuideDeltaEhParameterSet>())
                {
                    ((SpectroGuideDeltaEhScaleTolerance)otherParams.DeltaL).SetIsSymmetric(value);
                    ((SpectroGuideDeltaEhScaleTolerance)otherParams.DeltaA).SetIsSymmetric(value);
                    ((SpectroGuideDeltaEhScaleTolerance)otherParams.DeltaB).SetIsSymmetric(value);
                    ((SpectroGuideDeltaEhScaleTolerance)otherParams.DeltaC).SetIsSymmetric(value);
                    ((SpectroGuideDeltaEhScaleTolerance)otherParams.DeltaH).SetIsSymmetric(value);
                    ((DeltaESyncDeltaEWithSymmetricScaleTolerance)otherParams.DeltaE).ChangeTargetFromSyncValue(value);
                }
            }
        }

        /// <summary>
        /// Writes the base property so that the sibling loop in the overridden setter is not
        /// entered again, which would otherwise recurse without end.
        /// </summary>
        private void SetIsSymmetric(bool? value)
        {
            base.IsSymmetric = value;
        }

        /// <summary>
        /// With true, MinFailed becomes NaN and MinWarning becomes null; false or null changes
        /// nothing.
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
