/*
 * Returns default tolerances for one wave-scan scale in which no limit is a constant. For the
 * horizontal and vertical groups, MinFailed, MinWarning, MaxWarning and MaxFailed are all NaN when
 * the type is Data and 0 otherwise. The two groups therefore get identical values, and every other
 * group is delegated to the base class. A new ScaleTolerance is created on every call.
 */
using System;

using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
	public class WaveScanScaleTensionSettings : WaveScanScaleSettings
	{
		public WaveScanScaleTensionSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanTension, PhysicalDeviceDictionary.WaveScanTension, true, true, true, true) { }

		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
		{
			// A null toleranceGroup throws NullReferenceException here, because Guid is read
			// before any fallback.
			if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
			{
				// Each limit repeats the same type test, so a Data request yields four NaN values
				// and, for example, a non-Data request yields four zeros.
				return new ScaleTolerance
				{
					Mode = ScaleToleranceMode.SymmetricalRange1,
					IsSymmetric = false,
					MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f
				};
			}

			if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
			{
				return new ScaleTolerance
				{
					Mode = ScaleToleranceMode.SymmetricalRange1,
					IsSymmetric = false,
					MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f
				};
			}
			// Unmatched groups are answered by the base class with the original id, group and
			// type.
			return base.GetDefaultTolerance(id, toleranceGroup, type);
		}
	}
}
