/*
 * Holds one tolerance group of an appearance scale, captioned with the shared All text. The group
 * has a single scale tolerance whose default comes from the owning scale and whose allowed range
 * comes from the constructor. BeginEdit and EndEdit bracket an edit: each tolerance field is first
 * passed back through its setter, and a property change is raised at the end. Any change to the
 * four warning or failure limits is reported through ToleranceChanged, which the owning scale
 * relays to its own listeners.
 */
using System;
using System.Linq;
using Lorvenex.Data;
using Lorvenex;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerAppearanceScaleGroupSettings : ToleranceScaleGroupSettingsFascade
    {
        public event System.EventHandler ToleranceChanged;

        public Spectro2ProfilerAppearanceScaleGroupSettings(Spectro2ProfilerAppearanceScaleSettings parent, ToleranceGroup toleranceGroup,
                                                            float? minValueAllowed = null, float? maxValueAllowed = null)
            : base(parent, toleranceGroup)
        {
            // The default is requested with the Data type. The owning scale settings answer that
            // with a relative, asymmetric tolerance whose four limits are NaN.
            this.Tolerance = this.AddProp<InheritancePropertyScaleTolerance>(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_SpectroGuideAppearanceScaleGroupTolerance), parent.GetDefaultTolerance(NumberRange.Id_SpectroGuideAppearanceScaleGroupTolerance.Id, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data),
                true, true, true, true, false)
            {
                MinValueAllowed = minValueAllowed,
                MaxValueAllowed = maxValueAllowed
            });

            this.Caption = Lorvenex.Properties.Resources.All;
        }

        public InheritancePropertyScaleTolerance Tolerance { get; }

        internal override void BeginEdit()
        {
            // start set data as value for in/out event
            foreach (var property in this.Properties.OfType<InheritancePropertyScaleTolerance>())
            {
                //issue with data can't display if value changed. When value is changed Value is null
                if (property.HasValue)
                {
                    // Each field is assigned to itself so that its current value goes through the
                    // setter. Properties without a value are skipped.
                    property.Target = property.Target;
                    property.MaxFailed = property.MaxFailed;
                    property.MaxWarning = property.MaxWarning;
                    property.SetIsSymmetric(property.IsSymmetric, false, null);
                    property.MinFailed = property.MinFailed;
                    property.MinWarning = property.MinWarning;
                    property.Mode = property.Mode;
                }
            }
        }
        internal override void EndEdit()
        {
            // end set data as value for in/out event
            foreach (var property in this.Properties.OfType<InheritancePropertyScaleTolerance>())
            {
                property.RaisePropertyChanged();
            }
        }

        protected override bool OnCanMergeProperty(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options, InheritanceProperty property)
        {
            // The group tolerance is merged only when it holds its own value; all other properties
            // use the base rule.
            if (Tolerance == property)
            {
                return Tolerance.HasValue;
            }

            return base.OnCanMergeProperty(standard, type, options, property);
        }
        internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
        {
            base.OnInheritancePropertyChanged(property, propertyName);

            // Names are compared as strings, so changes to Target, Mode or symmetry do not raise
            // ToleranceChanged.
            if (propertyName == "MaxFailed" || propertyName == "MinFailed" || propertyName == "MaxWarning" || propertyName == "MinWarning")
            {
                this.OnToleranceChanged();
            }
        }

        protected virtual void OnToleranceChanged()
        {
            this.ToleranceChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
