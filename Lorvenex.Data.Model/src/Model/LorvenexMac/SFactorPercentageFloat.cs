/*
 * Float property whose setter writes the same value to the matching SFactorPercentageFloat of each
 * angle parameter set in the parent DeltaEColorSettings. It then notifies the standard fascade
 * with SFactorPercentageChanged. GetAngleValue chooses which property of each set is synced, so a
 * subclass can point the sync at another property. The property merges only when it holds a
 * current value, and MakeDefault clears the current value instead of writing the default.
 */
using System.Collections.Generic;
using Lorvenex.Data.Util;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class SFactorPercentageFloat : InheritancePropertyFloat
    {
        public const float Default = 1.0f;

        private readonly StandardFascade standardFascade;
        private readonly DeltaEColorSettings parent;

        public SFactorPercentageFloat(StandardFascade standardFascade, DeltaEColorSettings parent, InheritancePropertyCollection collection, PropertyIdentifier identifier)
            : base(collection, identifier, Default)
        {
            this.standardFascade = standardFascade;
            this.parent = parent;
        }

        /// <summary>
        /// Lets a subclass supply a default other than 1.0.
        /// </summary>
        protected SFactorPercentageFloat(StandardFascade standardFascade, DeltaEColorSettings parent, InheritancePropertyCollection collection, PropertyIdentifier identifier, float defaultValue)
            : base(collection, identifier, defaultValue)
        {
            this.standardFascade = standardFascade;
            this.parent = parent;
        }

        public override float Value
        {
            get { return base.Value; }
            set
            {
                // With no parent, GetAllPercentages yields nothing, so no value is stored, not
                // even on this instance, yet the change notification is still raised.
                foreach (var p in GetAllPercentages())
                    p.SetInternalValue(value);
                standardFascade.OnPropertyChanged(StandardFascadeChangeGuids.SFactorPercentageChanged);
            }
        }

        /// <summary>
        /// Writes through the base setter; calling the overridden Value setter inside the loop
        /// would start the loop again and never end.
        /// </summary>
        protected void SetInternalValue(float value)
        {
            base.Value = value;
        }

        protected virtual InheritancePropertyFloat GetAngleValue(DeltaEColorParameterSet parameterSet)
        {
            return parameterSet.SFactorPercentage;
        }

        /// <summary>
        /// Visits the six angle sets in a fixed order and skips null sets and any property that is
        /// not an SFactorPercentageFloat.
        /// </summary>
        private IEnumerable<SFactorPercentageFloat> GetAllPercentages()
        {
            if (parent == null)
                yield break;
            if (parent.AngleMinus15 != null && GetAngleValue(parent.AngleMinus15) is SFactorPercentageFloat)
                yield return (SFactorPercentageFloat)GetAngleValue(parent.AngleMinus15);
            if (parent.Angle15 != null && GetAngleValue(parent.Angle15) is SFactorPercentageFloat)
                yield return (SFactorPercentageFloat)GetAngleValue(parent.Angle15);
            if (parent.Angle25 != null && GetAngleValue(parent.Angle25) is SFactorPercentageFloat)
                yield return (SFactorPercentageFloat)GetAngleValue(parent.Angle25);
            if (parent.Angle45 != null && GetAngleValue(parent.Angle45) is SFactorPercentageFloat)
                yield return (SFactorPercentageFloat)GetAngleValue(parent.Angle45);
            if (parent.Angle75 != null && GetAngleValue(parent.Angle75) is SFactorPercentageFloat)
                yield return (SFactorPercentageFloat)GetAngleValue(parent.Angle75);
            if (parent.Angle110 != null && GetAngleValue(parent.Angle110) is SFactorPercentageFloat)
                yield return (SFactorPercentageFloat)GetAngleValue(parent.Angle110);
        }

        protected override bool OnCanMerge(Standard standard, StandardFascadeMergeType mergeType, StandardFascadeMergeOptions options)
        {
            return HasCurrentValue;
        }

        /// <summary>
        /// Ignores item; resetting means dropping the current value so the inherited or default
        /// value shows through.
        /// </summary>
        public override void MakeDefault(InheritanceFascadeBase item)
        {
            ClearCurrent();
        }
    }
}
