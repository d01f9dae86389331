/*
 * Holds the tolerance of one gloss tolerance group and raises ToleranceChanged when any failure or
 * warning limit of its properties changes. The owning gloss scale settings listen to that event.
 * BeginEdit and EndEdit bracket an edit: the first writes every tolerance value back through its
 * setter, and the second raises a property change for each tolerance.
 */
using System;
using System.Linq;

namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideGlossScaleGroupSettings : ToleranceScaleGroupSettingsFascade
    {
        public event EventHandler ToleranceChanged;

        public InheritancePropertyScaleTolerance Tolerance { get; private set; }

        public SpectroGuideGlossScaleGroupSettings(SpectroGuideGlossScaleSettings parent, ToleranceGroup toleranceGroup, bool withTolerances, bool canSetMinFailed = true, bool canSetMinWarning = true, bool canSetMaxWarning = true, bool canSetMaxFailed = true, float? minValueAllowed = null, float? maxValueAllowed = null, bool canSetTarget = true)
            : base(parent, toleranceGroup)
        {
            // Without tolerances, Tolerance stays null. The default comes from the parent with id
            // 1 and the data type, which for horizontal and vertical means NaN limits.
            if (withTolerances)
                Tolerance = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_SpectroGuideGlossScaleGroupTolerance), parent.GetDefaultTolerance(1, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data),
                    canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed, canSetTarget)
                {
                    MaxValueAllowed = maxValueAllowed,
                    MinValueAllowed = minValueAllowed,
                });

            Caption = Lorvenex.Properties.Resources.All;
        }

        internal override void BeginEdit()
        {
            // Each value is read and assigned back through its setter, so setter logic runs on the
            // current values. The maximums are written before symmetry, which gets false as its
            // second argument, and the minimums and mode after it.
            Properties.OfType<InheritancePropertyScaleTolerance>().ForEach(p =>
            {
                p.Target = p.Target;
                p.MaxFailed = p.MaxFailed;
                p.MaxWarning = p.MaxWarning;
                p.SetIsSymmetric(p.IsSymmetric, false);
                p.MinFailed = p.MinFailed;
                p.MinWarning = p.MinWarning;
                p.Mode = p.Mode;
            });
        }

        internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
        {
            base.OnInheritancePropertyChanged(property, propertyName);
            // Only the four limits count; changes to target, mode or symmetry do not raise
            // ToleranceChanged.
            if (propertyName == nameof(ScaleTolerance.MaxFailed) || propertyName == nameof(ScaleTolerance.MinFailed) || propertyName == nameof(ScaleTolerance.MaxWarning) || propertyName == nameof(ScaleTolerance.MinWarning))
                OnToleranceChanged();
        }

        internal override void EndEdit()
        {
            Properties.OfType<InheritancePropertyScaleTolerance>().ForEach(p =>
            {
                p.RaisePropertyChanged();
            });
        }

        protected virtual void OnToleranceChanged()
        {
            ToleranceChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
