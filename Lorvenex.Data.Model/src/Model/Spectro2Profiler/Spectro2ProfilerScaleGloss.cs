/*
 * Models gloss scale tolerance settings for the Spectro2Profiler. The scale settings always create
 * a Horizontal and a Vertical group. Each group receives the per-bound edit flags and the allowed
 * value range, and creates its tolerance only when the parent settings have WithTolerances. Group
 * bound changes are re-raised by the scale with the group as sender. The Gloss60 subclass fixes
 * the id, the device parameter and an upper allowed value of 100.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

using Lorvenex.Data;
using Lorvenex.Data.Common;
using Lorvenex.Data.Model;


using Microsoft.Extensions.Logging;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    /// <summary>
    /// One tolerance group of a gloss scale. It differs from the Spectro group in that its
    /// tolerance is optional and it carries allowed value limits.
    /// </summary>
    public class Spectro2ProfilerGlossScaleGroupSettings : ToleranceScaleGroupSettingsFascade
    {
        /// <summary>
        /// Stays null when the group is built with withTolerances false. GetTolerance then returns
        /// null for that group.
        /// </summary>
        public InheritancePropertyScaleTolerance Tolerance { get; private set; }

        public event EventHandler ToleranceChanged;

        public Spectro2ProfilerGlossScaleGroupSettings(Spectro2ProfilerGlossScaleSettings parent, ToleranceGroup toleranceGroup, bool withTolerances, bool canSetMinFailed = true, bool canSetMinWarning = true, bool canSetMaxWarning = true, bool canSetMaxFailed = true, float? minValueAllowed = null, float? maxValueAllowed = null, bool canSetTarget = true)
            : base(parent, toleranceGroup)
        {
            // The defaults are requested with id 1 and the Data type from the parent scale. The
            // allowed value limits are set in the initializer right after the property is
            // constructed.
            if (withTolerances)
                Tolerance = this.AddProp(new InheritancePropertyScaleTolerance(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_SpectroGuideGlossScaleGroupTolerance), parent.GetDefaultTolerance(1, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data), canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed, canSetTarget)
                {
                    MaxValueAllowed = maxValueAllowed,
                    MinValueAllowed = minValueAllowed
                });
            this.Caption = Lorvenex.Properties.Resources.All;
        }

        /// <summary>
        /// There is no HasValue check here, so every tolerance is reassigned to itself, including
        /// those without a value.
        /// </summary>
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

            // Only the four bound names raise ToleranceChanged. Target, Mode and symmetry changes
            // go to the base handler alone.
            if (propertyName == nameof(InheritancePropertyScaleTolerance.MaxFailed) ||
                propertyName == nameof(InheritancePropertyScaleTolerance.MinFailed) ||
                propertyName == nameof(InheritancePropertyScaleTolerance.MaxWarning) ||
                propertyName == nameof(InheritancePropertyScaleTolerance.MinWarning))
            {
                this.OnToleranceChanged();
            }
        }

        internal override void EndEdit()
        {
            // Raises a change notification on every tolerance the group holds.
            this.Properties.OfType<InheritancePropertyScaleTolerance>().ForEach(p => p.RaisePropertyChanged());
        }

        protected virtual void OnToleranceChanged()
        {
            this.ToleranceChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The gloss scale settings class. It always passes true for the delta/absolute switch. It
    /// exposes PassFail, the device scale parameter and lookup of a group's tolerance.
    /// </summary>
    public class Spectro2ProfilerGlossScaleSettings : ToleranceScaleSettingsFascadeWithAbsoluteDeltaSwitch, IToleranceGroupedScaleSettingsWithPassFailFlag
    {
        public event EventHandler ToleranceChanged;

        public InheritancePropertyBool PassFail { get; }

        public DeviceScaleParameter DeviceScaleParameter { get; }

        public IEnumerable<Spectro2ProfilerGlossScaleGroupSettings> ToleranceGroups => this.Children.OfType<Spectro2ProfilerGlossScaleGroupSettings>();

        public Spectro2ProfilerGlossScaleSettings(Spectro2ProfilerSettings parent, NumberRange.NumberRangeId id, DeviceScaleParameter scaleParameter, bool canSetMinFailed = true, bool canSetMinWarning = true, bool canSetMaxWarning = true, bool canSetMaxFailed = true, float? minValueAllowed = null, float? maxValueAllowed = null, bool canSetTarget = true) :
            base(parent.Root, parent, id, true)
        {
            // WithTolerances is read from this.Parent cast to Spectro2ProfilerSettings. Both
            // groups are created either way, and only their tolerance depends on the flag.
            // Horizontal is added before Vertical.
            var grp = new Spectro2ProfilerGlossScaleGroupSettings(this, ToleranceGroup.Horizontal, ((Spectro2ProfilerSettings)this.Parent).WithTolerances, canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed, minValueAllowed, maxValueAllowed);
            this.Add(grp);
            grp.ToleranceChanged += this.HandleToleranceChanged;

            var grpv = new Spectro2ProfilerGlossScaleGroupSettings(this, ToleranceGroup.Vertical, ((Spectro2ProfilerSettings)this.Parent).WithTolerances, canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed, minValueAllowed, maxValueAllowed);
            this.Add(grpv);
            grpv.ToleranceChanged += this.HandleToleranceChanged;

            // PassFail defaults to true. The device parameter is stored as given.
            this.PassFail = this.AddProp(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ScalePassFail), true));
            this.DeviceScaleParameter = scaleParameter;
        }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, DefaultToleranceType type)
        {
            // Groups are matched by Guid. The Horizontal and Vertical branches return the same
            // defaults: Percent mode, asymmetric, NaN bounds for Data and 0 otherwise. Any other
            // group falls through to the base implementation.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance()
                {
                    Mode = ScaleToleranceMode.Percent,
                    IsSymmetric = false,
                    MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
                    MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
                    MaxWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
                    MaxFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
                };
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance()
                {
                    Mode = ScaleToleranceMode.Percent,
                    IsSymmetric = false,
                    MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
                    MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
                    MaxWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
                    MaxFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
                };

            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }

        private void HandleToleranceChanged(object sender, EventArgs e)
        {
            // The cast relies on the sender being one of the gloss groups subscribed in the
            // constructor.
            this.OnToleranceChanged((Spectro2ProfilerGlossScaleGroupSettings)sender);
        }

        protected virtual void OnToleranceChanged(Spectro2ProfilerGlossScaleGroupSettings scaleGroupSettings)
        {
            // The group is passed as sender, so listeners can tell which group changed.
            this.ToleranceChanged?.Invoke(scaleGroupSettings, EventArgs.Empty);
        }

        public InheritancePropertyScaleTolerance GetTolerance(ToleranceGroup toleranceGroup)
        {
            // Returns null if no child group matches, or if the matching group was built without
            // tolerances.
            return this.ToleranceGroups.FirstOrDefault(t => object.Equals(t.ToleranceGroup, toleranceGroup))?.Tolerance;
        }
    }

    /// <summary>
    /// Gloss60 uses the MicroGlossdGloss60 parameter. All four bounds and the target are settable,
    /// with no lower allowed value and an upper allowed value of 100.
    /// </summary>
    public class Spectro2ProfilerScaleGloss60Settings : Spectro2ProfilerGlossScaleSettings
    {
        public Spectro2ProfilerScaleGloss60Settings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideGloss60, PhysicalDeviceDictionary.MicroGlossdGloss60, true, true, true, true, default(float?), 100, true)
        {
        }
    }
}
