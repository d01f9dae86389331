/*
 * Holds one xyXYZ component tolerance of a parameter set. Changing its symmetry changes all five
 * components of every xyXYZ set under the same settings and updates each set's ΔE target. Unlike
 * the ΔE* component, its failure limits do not rescale its warnings.
 */
using System.Linq;

namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaEXyzScaleTolerance : InheritancePropertyScaleTolerance
    {
        public SpectroGuideDeltaEColorParameterSet ParameterSet { get; private set; }

        public SpectroGuideDeltaEXyzScaleTolerance(SpectroGuideDeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue)
            : base(parent.PropertyCollection, identifier, defaultValue, true, true, true, true, false)
        {
            ParameterSet = parent;
        }

        public override bool? IsSymmetric
        {
            get => base.IsSymmetric;
            set
            {
                // This goes through the private base setter for every set, including its own, so
                // the override is not called again inside the loop.
                foreach (SpectroGuideDeltaEXyzParameterSet set in ParameterSet.Parent.Children.OfType<SpectroGuideDeltaEXyzParameterSet>())
                {
                    ((SpectroGuideDeltaEXyzScaleTolerance)set.Deltax).SetIsSymmetric(value);
                    ((SpectroGuideDeltaEXyzScaleTolerance)set.Deltay).SetIsSymmetric(value);
                    ((SpectroGuideDeltaEXyzScaleTolerance)set.DeltaX).SetIsSymmetric(value);
                    ((SpectroGuideDeltaEXyzScaleTolerance)set.DeltaY).SetIsSymmetric(value);
                    ((SpectroGuideDeltaEXyzScaleTolerance)set.DeltaZ).SetIsSymmetric(value);
                    (set.DeltaE as DeltaESyncDeltaEWithSymmetricScaleTolerance).ChangeTargetFromSyncValue(value);
                }
            }
        }

        private void SetIsSymmetric(bool? value)
        {
            base.IsSymmetric = value;
        }

        protected override void OnSetSymmetricValues(ScaleTolerance currentProperty, bool? value)
        {
            // Only true clears the lower limits, setting failure to NaN and warning to null; false
            // or null keeps them.
            if (value.HasValue && value.Value)
            {
                currentProperty.MinFailed = float.NaN;
                currentProperty.MinWarning = null;
            }
        }
    }
}
