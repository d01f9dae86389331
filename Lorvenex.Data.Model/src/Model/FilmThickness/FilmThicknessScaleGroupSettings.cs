/*
 * Holds the tolerance limits of one tolerance group of a film thickness scale and reports changes
 * to its four limit values through ToleranceChanged. The constructor creates Tolerance only when
 * withTolerances is true. It seeds Tolerance from the parent's default Data tolerance for id 1 and
 * passes on the per-limit flags and the optional allowed range. BeginEdit writes each tolerance
 * value back through its setter, and EndEdit raises a property change for each tolerance property,
 * so the two calls bracket an edit.
 */
using System;
using System.Linq;

namespace Lorvenex.Data.Model.FilmThickness
{
    public class FilmThicknessScaleGroupSettings : ToleranceScaleGroupSettingsFascade
    {
        public event EventHandler ToleranceChanged;

        #region Properties
        /// <summary>
        /// Null when the settings were built with withTolerances false, so callers must check it
        /// before use.
        /// </summary>
        public InheritancePropertyScaleTolerance Tolerance { get; }
        #endregion Properties

        public FilmThicknessScaleGroupSettings(FilmThicknessScaleSettings parent, ToleranceGroup toleranceGroup, bool withTolerances, bool canSetMinFailed = true, bool canSetMinWarning = true, bool canSetMaxWarning = true, bool canSetMaxFailed = true, float? minValueAllowed = null, float? maxValueAllowed = null, bool canSetTarget = true) : base(parent, toleranceGroup)
        {
            if (withTolerances)
            {
                this.Tolerance = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_FilmThicknessScaleGroupTolerance), parent.GetDefaultTolerance(1, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data), canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed, canSetTarget) { MaxValueAllowed = maxValueAllowed, MinValueAllowed = minValueAllowed });
            }
        }

     

        internal override void BeginEdit()
        {
            this.Properties.OfType<InheritancePropertyScaleTolerance>().ForEach(p =>
            {
                p.Target = p.Target;
                p.MaxFailed = p.MaxFailed;
                p.MaxWarning = p.MaxWarning;
                p.SetIsSymmetric(p.IsSymmetric);
                p.MinFailed = p.MinFailed;
                p.MinWarning = p.MinWarning;
                p.Mode = p.Mode;
            });
        }

        internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
        {
            base.OnInheritancePropertyChanged(property, propertyName);
            // nameof yields only the member name, so any inheritance property named like one of
            // these limits matches. Changes to Target, Mode or symmetry do not raise
            // ToleranceChanged.
            if (propertyName == nameof(this.Tolerance.MinFailed) ||
                propertyName == nameof(this.Tolerance.MinWarning) ||
                propertyName == nameof(this.Tolerance.MaxFailed) ||
                propertyName == nameof(this.Tolerance.MaxWarning))
            {
                this.OnToleranceChanged();
            }
        }

        internal override void EndEdit()
        {
            this.Properties.OfType<InheritancePropertyScaleTolerance>().ForEach(p =>
            {
                p.RaisePropertyChanged();
            });
        }

        #region Protected methods    

        protected virtual void OnToleranceChanged()
        {
            ToleranceChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion Protected methods


    }
}
