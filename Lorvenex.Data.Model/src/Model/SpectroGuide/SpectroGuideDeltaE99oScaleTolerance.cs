/*
 * A component tolerance property for the 99o variant that keeps symmetry in step across sets.
 * Setting IsSymmetric on any one instance walks every 99o parameter set under the same parent,
 * including its own. It applies the value to each set's dL, da, db, dC and dH tolerances, then
 * tells each set's dE tolerance to adjust its target. OnSetSymmetricValues clears the lower limits
 * when a tolerance becomes symmetric.
 */
using System.Linq;

namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaE99oScaleTolerance : InheritancePropertyScaleTolerance
    {
        /// <summary>
        /// The owning parameter set, whose Parent gives access to the sibling sets.
        /// </summary>
        public SpectroGuideDeltaEColorParameterSet ParameterSet { get; private set; }

        public SpectroGuideDeltaE99oScaleTolerance(SpectroGuideDeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue)
            : base(parent.PropertyCollection, identifier, defaultValue)
        {
            ParameterSet = parent;
        }

        public override bool? IsSymmetric
        {
            get => base.IsSymmetric;
            set
            {
                // The value is never stored only on this instance; it reaches this instance
                // through its own set's entry in the loop.
                foreach (SpectroGuideDeltaE99oParameterSet c in ParameterSet.Parent.Children.OfType<SpectroGuideDeltaE99oParameterSet>())
                {
                    ((SpectroGuideDeltaE99oScaleTolerance)c.DeltaL).SetIsSymmetric(value);
                    ((SpectroGuideDeltaE99oScaleTolerance)c.DeltaA).SetIsSymmetric(value);
                    ((SpectroGuideDeltaE99oScaleTolerance)c.DeltaB).SetIsSymmetric(value);
                    ((SpectroGuideDeltaE99oScaleTolerance)c.DeltaC).SetIsSymmetric(value);
                    ((SpectroGuideDeltaE99oScaleTolerance)c.DeltaH).SetIsSymmetric(value);
                    ((DeltaESyncDeltaEWithSymmetricScaleTolerance)c.DeltaE).ChangeTargetFromSyncValue(value);
                }
            }
        }

        /// <summary>
        /// Writes the base property directly, bypassing the overriding setter so that the sibling
        /// loop does not start again.
        /// </summary>
        private void SetIsSymmetric(bool? value)
        {
            base.IsSymmetric = value;
        }
        protected override void OnSetSymmetricValues(ScaleTolerance currentProperty, bool? value)
        {
            // Only a true value acts; null or false leaves the lower limits as they are. Making a
            // tolerance symmetric sets MinFailed to NaN and MinWarning to null.
            if (value != null && value.Value)
            {
                //Unsymmetric -> Symmetric
                currentProperty.MinFailed = float.NaN;
                currentProperty.MinWarning = null;
            }
        }
    }
}
