/*
 * WaveScan scale fascade that always creates two group children in its constructor, Horizontal and
 * then Vertical. Both get the parent WaveScanSettings' WithTolerances flag, the same can-set flags
 * and the same allowed value range, so a scale's groups share one set of limit rules.
 * DeviceScaleParameter is stored for callers, and IsWaveScanTSetting stays false unless a derived
 * class sets it. ToleranceGroups filters the children lazily on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleSettings : ToleranceScaleSettingsFascade
    {
        public DeviceScaleParameter DeviceScaleParameter { get; }

        public bool IsWaveScanTSetting { get; protected set; }

        public WaveScanScaleSettings(WaveScanSettings parent,
                                     NumberRange.NumberRangeId id,
                                     DeviceScaleParameter scaleParameter,
                                     bool canSetMinFailed = true,
                                     bool canSetMinWarning = true,
                                     bool canSetMaxWarning = true,
                                     bool canSetMaxFailed = true,
                                     float? minValueAllowed = null,
                                     float? maxValueAllowed = null) : base(parent.Root, parent, id)
        {
            DeviceScaleParameter = scaleParameter;

            Add(new WaveScanScaleGroupSettings(this, ToleranceGroup.Horizontal, parent.WithTolerances, canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed, minValueAllowed, maxValueAllowed));
            Add(new WaveScanScaleGroupSettings(this, ToleranceGroup.Vertical, parent.WithTolerances, canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed, minValueAllowed, maxValueAllowed));
        }

        public IEnumerable<WaveScanScaleGroupSettings> ToleranceGroups => Children.OfType<WaveScanScaleGroupSettings>();

    }
}
