/*
 * Delta E tolerance that keeps MaxFailed and MaxWarning the same across all delta E parameter sets
 * under one parent. Each public setter stores its value and then copies it into the DeltaE of
 * every sibling of this type, using private setters that skip the broadcast. Target is hidden
 * whenever DeltaL is explicitly asymmetric.
 */
using System.Linq;

namespace Lorvenex.Data.Model
{
    public class DeltaESyncDeltaEScaleTolerance : InheritancePropertyScaleTolerance
    {
        public DeltaESyncDeltaEScaleTolerance(LorvenexMac.DeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue)
            : base(parent.PropertyCollection, identifier, defaultValue, true, true, true, true, false)
        {
            this.ParameterSet = parent;
        }

        public LorvenexMac.DeltaEColorParameterSet ParameterSet { get; }

        public override float? Target
        {
            get
            {
                // A null IsSymmetric on DeltaL is treated as symmetric, and the stored Target is
                // returned.
                if (this.ParameterSet.DeltaL.IsSymmetric.HasValue)
                {
                    if (this.ParameterSet.DeltaL.IsSymmetric.Value == false)
                    {
                        return null;
                    }
                }

                return base.Target;
            }

            set
            {
                base.Target = value;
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
                // This parameter set is excluded by reference, and siblings whose DeltaE has
                // another tolerance type are skipped.
                foreach (var p in this.ParameterSet.Parent.Children
                    .OfType<LorvenexMac.DeltaEColorParameterSet>()
                    .Where(p => p != this.ParameterSet))
                {
                    if (p.DeltaE is DeltaESyncDeltaEScaleTolerance e)
                    {
                        e.SetMaxFailed(value);
                    }
                }
            }
        }

        public override float? MaxWarning
        {
            get
            {
                return base.MaxWarning;
            }
            set
            {
                base.MaxWarning = value;
                foreach (var p in this.ParameterSet.Parent.Children
                    .OfType<LorvenexMac.DeltaEColorParameterSet>()
                    .Where(p => p != this.ParameterSet))
                {
                    if (p.DeltaE is DeltaESyncDeltaEScaleTolerance e)
                    {
                        e.SetMaxWarning(value);
                    }
                }
            }
        }

        /// <summary>
        /// Sets only the base value, so copying into a sibling cannot start another round of
        /// broadcasting.
        /// </summary>
        private void SetMaxFailed(float? value)
        {
            base.MaxFailed = value;
        }

        private void SetMaxWarning(float? value)
        {
            base.MaxWarning = value;
        }
    }
}
