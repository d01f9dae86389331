/*
 * Defines a tolerance for the delta E star parameter sets in which symmetry is shared. Setting
 * IsSymmetric on any one tolerance applies the value to all five component tolerances of every
 * matching sibling set. It also passes the value to each set's delta E tolerance.
 */
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerDeltaEStarScaleTolerance : InheritancePropertyScaleTolerance
    {
        public Spectro2ProfilerDeltaEColorParameterSet ParameterSet { get; private set; }

        public Spectro2ProfilerDeltaEStarScaleTolerance(Spectro2ProfilerDeltaEColorParameterSet parent,
            PropertyIdentifier identifier, ScaleTolerance defaultValue) : base(parent.PropertyCollection,
            identifier, defaultValue, true, true, true, true, false)
        {
            ParameterSet = parent;
        }

        public override bool? IsSymmetric
        {
            get => base.IsSymmetric;
            set
            {
                // Walks every Spectro2ProfilerDeltaEStarParameterSet under the parent; each set's
                // five components must be this type and its DeltaE the symmetric-sync type, or the
                // casts throw.
                foreach (var item in ParameterSet.Parent.Children.OfType<Spectro2ProfilerDeltaEStarParameterSet>())
                {
                    ((Spectro2ProfilerDeltaEStarScaleTolerance)item.DeltaL).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaEStarScaleTolerance)item.DeltaA).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaEStarScaleTolerance)item.DeltaB).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaEStarScaleTolerance)item.DeltaC).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaEStarScaleTolerance)item.DeltaH).SetIsSymmetric(value);
                    ((DeltaESyncDeltaEWithSymmetricScaleTolerance)item.DeltaE).ChangeTargetFromSyncValue(value);
                }
            }
        }

        private void SetIsSymmetric(bool? value)
        {
            // Writes to the base property directly, so the overriding setter does not run again
            // and cannot recurse.
            base.IsSymmetric = value;
        }

        protected override void OnSetSymmetricValues(ScaleTolerance currentProperty, bool? value)
        {
            // Only a value of true clears the lower limits to NaN and null; false or null leaves
            // them unchanged.
            if (value.HasValue && value.Value)
            {
                currentProperty.MinFailed = float.NaN;
                currentProperty.MinWarning = null;
            }
        }
    }
}
