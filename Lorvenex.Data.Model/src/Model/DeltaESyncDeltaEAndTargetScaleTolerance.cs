/*
 * Delta E tolerance whose Target is shared across sibling parameter sets. Setting it on one writes
 * the same value into the DeltaE of every sibling that has this type.
 */
using System.Linq;

namespace Lorvenex.Data.Model
{
    public class DeltaESyncDeltaEAndTargetScaleTolerance : DeltaESyncDeltaEScaleTolerance
    {
        public DeltaESyncDeltaEAndTargetScaleTolerance(
            LorvenexMac.DeltaEColorParameterSet parent,
            PropertyIdentifier identifier,
            ScaleTolerance defaultValue)
            : base(parent, identifier, defaultValue)
        {
        }

        public override float? Target
        {
            get
            {
                return base.Target;
            }
            set
            {
                base.Target = value;
                foreach (var p in this.ParameterSet.Parent
                    .Children
                    .OfType<LorvenexMac.DeltaEColorParameterSet>()
                    .Where(p => p != this.ParameterSet))
                {
                    if (p.DeltaE is DeltaESyncDeltaEAndTargetScaleTolerance e)
                    {
                        e.SetTarget(value);
                    }
                }
            }
        }

        /// <summary>
        /// Writes only the base value, so the sibling does not broadcast again and the loop cannot
        /// recurse.
        /// </summary>
        private void SetTarget(float? value)
        {
            base.Target = value;
        }
    }
}
