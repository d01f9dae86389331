/*
 * Base settings for one Spectro2Profiler appearance scale. The constructor stores the allowed
 * tolerance range and the scale type, and looks up two device scale parameters for that type. When
 * the parent settings want tolerances, it creates a horizontal and a vertical tolerance group. It
 * then adds a pass/fail flag that defaults to true. ToleranceChanged from either group is relayed
 * with that group as sender. Edits are bracketed by reassigning PassFail at the start and raising
 * its change at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Common;
using Lorvenex.Data.Services;
using static Lorvenex.Data.Model.ToleranceScaleSettingsFascade;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerAppearanceScaleSettings : ToleranceScaleSettingsFascadeWithAbsoluteDeltaSwitch
    {
        private Spectro2ProfilerSettings spectro2ProfilerSettings;

        /// <summary>
        /// Passed unchanged to each group created in CreateTolerances.
        /// </summary>
        private readonly float? minValueAllowed;
        private readonly float? maxValueAllowed;

        public event System.EventHandler ToleranceChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="Spectro2ProfilerAppearanceScaleSettings"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="id">The identifier.</param>
        public Spectro2ProfilerAppearanceScaleSettings(Spectro2ProfilerSettings parent, NumberRange.NumberRangeId id, Spectro2ProfilerAppearanceScaleType spectro2ProfilerAppearanceScaleType,
            float? minValueAllowed = null, float? maxValueAllowed = null)
            : base(parent.Root, parent, id, true)
        {
            // These fields are set before CreateTolerances runs, because that virtual call reads
            // them while the constructor is still executing.
            this.minValueAllowed = minValueAllowed;
            this.maxValueAllowed = maxValueAllowed;
            this.ScaleType = spectro2ProfilerAppearanceScaleType;

            this.spectro2ProfilerSettings = parent;

            // Both lookups use the same scale type and differ only in the boolean: false gives
            // DeviceParameter and true gives DeviceParameterDeltaS.
            this.DeviceParameter = Common.PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetAppearanceScale(spectro2ProfilerAppearanceScaleType, false);
            this.DeviceParameterDeltaS = Common.PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetAppearanceScale(spectro2ProfilerAppearanceScaleType, true);

            // Without WithTolerances on the parent, no groups are made, so ToleranceGroups is
            // empty and no group events are relayed.
            if (parent.WithTolerances)
            {
                this.CreateTolerances();
            }

            this.PassFail = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ScalePassFail), /*defaultValue*/ true));
        }

        /// <summary>
        /// Gets the type of the scale.
        /// </summary>
        public Spectro2ProfilerAppearanceScaleType ScaleType { get; }


        /// <summary>
        /// Gets the pass fail.
        /// </summary>
        public InheritancePropertyBool PassFail { get; }

        /// <summary>
        /// Gets the device parameters.
        /// </summary>
        public Common.DeviceScaleParameter DeviceParameter { get; }
        public Common.DeviceScaleParameter DeviceParameterDeltaS { get; }

        /// <summary>
        /// Gets the tolerance groups.
        /// </summary>
        public IEnumerable<Spectro2ProfilerAppearanceScaleGroupSettings> ToleranceGroups
        {
            // Filters the child nodes, returning only those of the group settings type.
            get { return this.Children.OfType<Spectro2ProfilerAppearanceScaleGroupSettings>(); }
        }

        protected override void BeginEdit(bool value)
        {
            base.BeginEdit(value);

            // start set data as value for in/out event
            //issue with data can't display if value changed. When value is changed Value is null
            this.PassFail.Value = this.PassFail.Value;
        }

        protected override void EndEdit(bool value)
        {
            base.EndEdit(value);

            // end set data as value for in/out event
            this.RaisePropertyChanged(nameof(this.PassFail));
        }

        protected virtual void CreateTolerances()
        {
            // Each group gets the same allowed range, and its ToleranceChanged is wired to this
            // scale, so a limit change in either group reaches this class's listeners.
            var horizontal = new Spectro2ProfilerAppearanceScaleGroupSettings(this, ToleranceGroup.Horizontal, this.minValueAllowed, this.maxValueAllowed);
            this.Add(horizontal);
            horizontal.ToleranceChanged += this.HandleToleranceChanged;

            var vertical = new Spectro2ProfilerAppearanceScaleGroupSettings(this, ToleranceGroup.Vertical, this.minValueAllowed, this.maxValueAllowed);
            this.Add(vertical);
            vertical.ToleranceChanged += this.HandleToleranceChanged;
        }

        protected void HandleToleranceChanged(object sender, EventArgs e)
        {
            // The sender is cast to the group type, so a sender of any other type makes this
            // throw.
            this.OnToleranceChanged((Spectro2ProfilerAppearanceScaleGroupSettings)sender);
        }

        protected virtual void OnToleranceChanged(Spectro2ProfilerAppearanceScaleGroupSettings scaleGroupSettings)
        {
            // Listeners receive the changed group as sender, not this scale settings object.
            this.ToleranceChanged?.Invoke(scaleGroupSettings, EventArgs.Empty);
        }

        /// <summary>
        /// Tolerances are relative and asymmetric. The Data type gives NaN for all four limits and
        /// any other type gives 0; for example, Data yields MaxFailed NaN while another type yields
        /// MaxFailed 0.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
        {
            return new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.Relative,
                IsSymmetric = false,
                MaxFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
                MaxWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
                MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
                MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
            };
        }
    }
}
