/*
 * Holds the tolerance settings of one tolerance group (horizontal or vertical) of a scale. There
 * is one inheritable tolerance property for each scale angle, and each starts from the parent
 * scale's default tolerance for the Data type. GetTolerance maps an angle to its property.
 * BeginEdit writes each set tolerance's fields back through their setters, and EndEdit raises
 * property-changed on every tolerance. A change to any of the four limit fields raises
 * ToleranceChanged, which the owning scale settings subscribe to and re-raise.
 */
using System;
using System.Linq;
using Lorvenex.Data.Common;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideScaleGroupSettings : ToleranceScaleGroupSettingsFascade
    {
        public SpectroGuideScaleGroupSettings(SpectroGuideScaleSettings parent, ToleranceGroup toleranceGroup)
            : base(parent, toleranceGroup)
        {
            // The seed comes from parent.GetDefaultTolerance with DefaultToleranceType.Data. On
            // the plain scale settings this gives NaN limits; on tinting-strength scales it gives
            // fixed limits from 97 to 103.
            D8Spin = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_SpectroGuideScaleGroupD8Spin), parent.GetDefaultTolerance(NumberRange.Id_SpectroGuideScaleGroupD8Spin.Id, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data)));
            D8Spex = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_SpectroGuideScaleGroupD8Spex), parent.GetDefaultTolerance(NumberRange.Id_SpectroGuideScaleGroupD8Spex.Id, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data)));
            Dir45To0 = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_SpectroGuideScaleGroupDir45To0), parent.GetDefaultTolerance(NumberRange.Id_SpectroGuideScaleGroupDir45To0.Id, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data)));
            // The caption does not depend on toleranceGroup, so both groups of a scale get the
            // same text.
            Caption = Lorvenex.Properties.Resources.All;
        }

        public InheritancePropertyScaleTolerance D8Spin { get; }

        public InheritancePropertyScaleTolerance D8Spex { get; }

        public InheritancePropertyScaleTolerance Dir45To0 { get; }

        public event EventHandler ToleranceChanged;

        /// <summary>
        /// Any angle other than the three handled here throws ArgumentOutOfRangeException instead
        /// of returning null.
        /// </summary>
        public InheritancePropertyScaleTolerance GetTolerance(ScaleAngle angle)
        {
            switch(angle)
            {
                case ScaleAngle.D8Spin: return D8Spin;
                case ScaleAngle.D8Spex: return D8Spex;
                case ScaleAngle.Dir45To0: return Dir45To0;
                default:
                    throw new ArgumentOutOfRangeException(nameof(angle));
            }
        }

        /// <summary>
        /// Only tolerances with HasValue are touched; the rest are left as they are. Each field is
        /// assigned to itself so that its setter runs with the current value. Symmetry goes through
        /// SetIsSymmetric with false, placed between the max and min assignments.
        /// </summary>
        internal override void BeginEdit()
        {
            foreach (InheritancePropertyScaleTolerance tolerance in Properties.OfType<InheritancePropertyScaleTolerance>())
            {
                if (tolerance.HasValue)
                {
                    tolerance.Target = tolerance.Target;
                    tolerance.MaxFailed = tolerance.MaxFailed;
                    tolerance.MaxWarning = tolerance.MaxWarning;
                    tolerance.SetIsSymmetric(tolerance.IsSymmetric, false);
                    tolerance.MinFailed = tolerance.MinFailed;
                    tolerance.MinWarning = tolerance.MinWarning;
                    tolerance.Mode = tolerance.Mode;
                }
            }
        }

        /// <summary>
        /// Unlike BeginEdit, this notifies every scale tolerance, including those without a value.
        /// </summary>
        internal override void EndEdit()
        {
            foreach(InheritancePropertyScaleTolerance tolerance in Properties.OfType<InheritancePropertyScaleTolerance>())
            {
                tolerance.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Each of the three angle tolerances can be merged only when it holds a value; any other
        /// property is left to the base rule.
        /// </summary>
        protected override bool OnCanMergeProperty(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options, InheritanceProperty property)
        {
            if (D8Spin == property)
            {
                return D8Spin.HasValue;
            }
            else if (D8Spex == property)
            {
                return D8Spex.HasValue;
            }
            else if (Dir45To0 == property)
            {
                return Dir45To0.HasValue;
            }
            else
            {
                return base.OnCanMergeProperty(standard, type, options, property);
            }
        }

        /// <summary>
        /// The base rule must allow the property first. The three angle tolerances are then always
        /// refused, and every other property the base allows is accepted.
        /// </summary>
        protected override bool OnCanMakeDefault(InheritanceProperty property)
        {
            if (!base.OnCanMakeDefault(property))
            {
                return false;
            }

            if ((property == D8Spin) || (property == D8Spex) || (property == Dir45To0))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
        {
            base.OnInheritancePropertyChanged(property, propertyName);
            // Only the four limit fields raise ToleranceChanged. For example, a change named
            // "Target" or "Mode" reaches the base handler only.
            if ((propertyName == nameof(InheritancePropertyScaleTolerance.MaxFailed)) || (propertyName == nameof(InheritancePropertyScaleTolerance.MinFailed)) || (propertyName == nameof(InheritancePropertyScaleTolerance.MaxWarning)) || (propertyName == nameof(InheritancePropertyScaleTolerance.MinWarning)))
            {
                OnToleranceChanged();
            }
        }

        protected virtual void OnToleranceChanged()
        {
            // The sender is this group; the owning scale casts it back to
            // SpectroGuideScaleGroupSettings.
            ToleranceChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
