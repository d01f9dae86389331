/*
 * Defines a tolerance for the XYZ parameter sets in which symmetry is shared. Setting IsSymmetric
 * on any one tolerance applies the value to the x, y, X, Y and Z tolerances of every XYZ sibling
 * set. It also passes the value to each set's delta E tolerance.
 */
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerDeltaEXyzScaleTolerance : InheritancePropertyScaleTolerance
    {
        public Spectro2ProfilerDeltaEColorParameterSet ParameterSet { get; private set; }

        public Spectro2ProfilerDeltaEXyzScaleTolerance(Spectro2ProfilerDeltaEColorParameterSet parent,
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
                // Walks every Spectro2ProfilerDeltaEXyzParameterSet under the parent; each of its
                // five tolerances must be non-null and of this type, or the casts and calls fail.
                foreach (var item in ParameterSet.Parent.Children.OfType<Spectro2ProfilerDeltaEXyzParameterSet>())
                {
                    ((Spectro2ProfilerDeltaEXyzScaleTolerance)item.Deltax).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaEXyzScaleTolerance)item.Deltay).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaEXyzScaleTolerance)item.DeltaX).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaEXyzScaleTolerance)item.DeltaY).SetIsSymmetric(value);
                    ((Spectro2ProfilerDeltaEXyzScaleTolerance)item.DeltaZ).SetIsSymmetric(value);
                    ((DeltaESyncDeltaEWithSymmetricScaleTolerance)item.DeltaE).ChangeTargetFromSyncValue(value);
                }
            }
        }

        private void SetIsSymmetric(bool? value)
        {
            // Goes straight to the base setter, so the fan-out setter is not re-entered.
            base.IsSymmetric = value;
        }

        protected override void OnSetSymmetricValues(ScaleTolerance currentProperty, bool? value)
        {
            // A true value clears MinFailed to NaN and MinWarning to null; false or null leaves
            // both as they are.
            if (value.HasValue && value.Value)
            {
                currentProperty.MinFailed = float.NaN;
                currentProperty.MinWarning = null;
            }
        }
    }
}
