/*
 * Gives a gloss scale two tolerance groups, horizontal and vertical, built with the same edit
 * permissions and value bounds, and ties the scale to a device scale parameter. It re-raises each
 * group's ToleranceChanged as its own event, with the group as sender. It also supplies default
 * tolerances for the two groups and looks up a group's tolerance.
 */
using Lorvenex.Data.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model.SpectroGuide
{

    public class SpectroGuideGlossScaleSettings : ToleranceScaleSettingsFascade, IToleranceGroupedScaleSettings
    {
        public event EventHandler ToleranceChanged;

        /// <summary>
        /// Set once in the constructor from the scale parameter argument.
        /// </summary>
        public DeviceScaleParameter DeviceScaleParameter { get; }

        public SpectroGuideGlossScaleSettings(SpectroGuideSettings parent, NumberRange.NumberRangeId id, DeviceScaleParameter scaleParameter, bool canSetMinFailed = true, bool canSetMinWarning = true, bool canSetMaxWarning = true, bool canSetMaxFailed = true, float? minValueAllowed = null, float? maxValueAllowed = null, bool canSetTarget = true)
            : base(parent.Root, parent, id)
        {
            // canSetTarget is passed on to both groups.
            var horizontal = new SpectroGuideGlossScaleGroupSettings(this, ToleranceGroup.Horizontal, parent.WithTolerances, canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed, minValueAllowed, maxValueAllowed, canSetTarget: canSetTarget);
            // Each group is added as a child before its event is subscribed. ToleranceGroups and
            // GetTolerance find groups through this child list.
            Add(horizontal);
            horizontal.ToleranceChanged += HandleToleranceChanged;

            var vertical = new SpectroGuideGlossScaleGroupSettings(this, ToleranceGroup.Vertical, parent.WithTolerances, canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed, minValueAllowed, maxValueAllowed, canSetTarget: canSetTarget);
            Add(vertical);
            vertical.ToleranceChanged += HandleToleranceChanged;

            DeviceScaleParameter = scaleParameter;
        }

        public IEnumerable<SpectroGuideGlossScaleGroupSettings> ToleranceGroups => Children.OfType<SpectroGuideGlossScaleGroupSettings>();

        /// <summary>
        /// Both groups get the same default: info mode, asymmetric, and all four limits NaN for the
        /// data type or 0 for any other type. Any other group falls back to the base default.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, DefaultToleranceType type)
        {
            // Groups are matched by Guid, not by reference.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
            {
                return new ScaleTolerance
                {
                    Mode = ScaleToleranceMode.Info,
                    IsSymmetric = false,
                    MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
                    MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
                    MaxWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
                    MaxFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
                };
            }
            else if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
            {
                return new ScaleTolerance
                {
                    Mode = ScaleToleranceMode.Info,
                    IsSymmetric = false,
                    MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
                    MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
                    MaxWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
                    MaxFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
                };
            }

            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }

        private void HandleToleranceChanged(object sender, EventArgs e)
        {
            // The cast assumes only group settings subscribe this handler, as the constructor
            // arranges.
            OnToleranceChanged((SpectroGuideGlossScaleGroupSettings)sender);
        }

        protected virtual void OnToleranceChanged(SpectroGuideGlossScaleGroupSettings scaleGroupSettings)
        {
            // The sender is the group that changed, not this scale, so listeners can tell
            // horizontal from vertical.
            ToleranceChanged?.Invoke(scaleGroupSettings, System.EventArgs.Empty);
        }

        public InheritancePropertyScaleTolerance GetTolerance(ToleranceGroup toleranceGroup)
        {
            // Returns null when no group matches or when the matching group was built without
            // tolerances.
            return ToleranceGroups.FirstOrDefault(t => Equals(t.ToleranceGroup, toleranceGroup))?.Tolerance;
        }
    }
}
