/*
 * Defines four WaveScanScaleSettings variants that differ in the id, device entry and extra
 * arguments they pass to the base constructor, and in the default tolerances they return. Each
 * GetDefaultTolerance override builds a new ScaleTolerance for the Horizontal and Vertical groups
 * and hands every other group to the base implementation. For the AOP, dOP and Hada variants, the
 * Data tolerance type leaves some or all limits as NaN. COP returns the same limits for every
 * type.
 */
using System;
using Lorvenex.Data.Common;
using Lorvenex.Data.Model.LorvenexMac;

namespace Lorvenex.Data.Model.WaveScan
{
    /// <summary>
    /// AOP special settings
    /// </summary>
    public class WaveScanScaleAOPSettings : WaveScanScaleSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WaveScanScaleAOPSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanAOP, PhysicalDeviceDictionary.WaveScanAOP, true, true, true, true, null, null, true)
        {
        }

        /// <summary>
        /// AOP is the only variant that passes true as the last base-constructor argument. Its
        /// Horizontal and Vertical limits are identical. With type Data only the lower limits
        /// remain (MinFailed 0.35, MinWarning 0.50, both upper limits NaN); any other type adds
        /// MaxWarning 0.6 and MaxFailed 0.7.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
        {
            switch (toleranceGroup)
            {
                case ToleranceGroup.Horizontal:
                    // The limits keep the order MinFailed < MinWarning < MaxWarning < MaxFailed,
                    // that is 0.35 < 0.50 < 0.6 < 0.7.
                    return new ScaleTolerance()
                    {
                        Mode = ScaleToleranceMode.Differences,
                        IsSymmetric = false,
                        MinFailed = 0.35F,
                        MinWarning = 0.50F,
                        MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 0.6F,
                        MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 0.7F,
                    };
                case ToleranceGroup.Vertical:
                    return new ScaleTolerance()
                    {
                        Mode = ScaleToleranceMode.Differences,
                        IsSymmetric = false,
                        MinFailed = 0.35F,
                        MinWarning = 0.50F,
                        MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 0.6F,
                        MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 0.7F,
                    };
                // Any group other than Horizontal and Vertical falls back to the base defaults.
                default:
                    return base.GetDefaultTolerance(id, toleranceGroup, type);
            }
        }
    }

    /// <summary>
    /// COP special settings
    /// </summary>
    public class WaveScanScaleCOPSettings : WaveScanScaleSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WaveScanScaleCOPSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanCOP, PhysicalDeviceDictionary.WaveScanCOP, true, true, true, true, null, null, false)
        {
        }

        /// <summary>
        /// Unlike the AOP variant, the type argument is ignored here, so Data defaults also carry
        /// all four limits.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
        {
            switch (toleranceGroup)
            {
                case ToleranceGroup.Horizontal:
                    // Horizontal limits run 6 < 7 < 9 < 9.5, wider than the vertical ones.
                    return new ScaleTolerance()
                    {
                        Mode = ScaleToleranceMode.Differences,
                        IsSymmetric = false,
                        MinFailed = 6F,
                        MinWarning = 7F,
                        MaxWarning = 9F,
                        MaxFailed = 9.5F,
                    };
                case ToleranceGroup.Vertical:
                    // Vertical limits run 3 < 4 < 6.5 < 7.
                    return new ScaleTolerance()
                    {
                        Mode = ScaleToleranceMode.Differences,
                        IsSymmetric = false,
                        MinFailed = 3F,
                        MinWarning = 4F,
                        MaxWarning = 6.5F,
                        MaxFailed = 7F,
                    };
                default:
                    return base.GetDefaultTolerance(id, toleranceGroup, type);
            }
        }
    }

    /// <summary>
    /// D-OP special settings
    /// </summary>
    public class WaveScanScaledOPSettings : WaveScanScaleSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WaveScanScaledOPSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScandOP, PhysicalDeviceDictionary.WaveScandOP, true, true, true, true, null, null, false)
        {
        }

        /// <summary>
        /// Only upper limits exist here: MinFailed and MinWarning are NaN for every type.
        /// MaxWarning 2.7 and MaxFailed 3 apply unless type is Data, in which case the Horizontal
        /// and Vertical defaults have no finite limit at all.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
        {
            switch (toleranceGroup)
            {
                case ToleranceGroup.Horizontal:
                    return new ScaleTolerance()
                    {
                        Mode = ScaleToleranceMode.Differences,
                        IsSymmetric = false,
                        MinFailed = Single.NaN,
                        MinWarning = Single.NaN,
                        MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 2.7F,
                        MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 3F,
                    };
                case ToleranceGroup.Vertical:
                    // Vertical repeats the horizontal values exactly.
                    return new ScaleTolerance()
                    {
                        Mode = ScaleToleranceMode.Differences,
                        IsSymmetric = false,
                        MinFailed = Single.NaN,
                        MinWarning = Single.NaN,
                        MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 2.7F,
                        MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 3F,
                    };
                default:
                    return base.GetDefaultTolerance(id, toleranceGroup, type);
            }
        }
    }

    /// <summary>
    /// Hada special settings
    /// </summary>
    public class WaveScanScaleHadaSettings : WaveScanScaleSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WaveScanScaleHadaSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanHada, PhysicalDeviceDictionary.WaveScanHada, true, true, true, true, 1F, 6F, false)
        {
        }

        /// <summary>
        /// Hada is the only variant that passes 1F and 6F to the base constructor instead of null,
        /// null.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
        {
            switch (toleranceGroup)
            {
                case ToleranceGroup.Horizontal:
                    // For type Data all four limits are NaN. Otherwise all four are 1F, so the
                    // failure and warning limits coincide at a single value.
                    return new ScaleTolerance()
                    {
                        Mode = ScaleToleranceMode.Differences,
                        IsSymmetric = false,
                        MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 1F,
                        MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 1F,
                        MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 1F,
                        MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 1F,
                    };
                case ToleranceGroup.Vertical:
                    // Vertical uses the same single-value rule as Horizontal.
                    return new ScaleTolerance()
                    {
                        Mode = ScaleToleranceMode.Differences,
                        IsSymmetric = false,
                        MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 1F,
                        MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 1F,
                        MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 1F,
                        MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? Single.NaN : 1F,
                    };
                default:
                    return base.GetDefaultTolerance(id, toleranceGroup, type);
            }
        }
    }
}
