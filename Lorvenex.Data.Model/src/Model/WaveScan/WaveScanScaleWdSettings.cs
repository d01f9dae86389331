/*
 * Supplies default tolerances for one wave-scan scale that are bounded from above rather than from
 * below. The horizontal and vertical groups get identical new ScaleTolerance objects in which
 * MaxFailed is a constant 30 and the other three limits switch on the default type. All remaining
 * groups defer to the base class.
 */
using System;

using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
	public class WaveScanScaleWdSettings : WaveScanScaleSettings
	{
		public WaveScanScaleWdSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanWd, PhysicalDeviceDictionary.WaveScanWd, true, true, true, true) { }

		/// <summary>
		/// Groups are matched by Guid, and a null group throws NullReferenceException.
		/// </summary>
		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
		{
			if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
			{
				// MaxFailed is the only limit that ignores type. A Data request gives NaN, NaN,
				// NaN, 30, and any other type gives 0, 0, 20, 30, which puts the warning maximum
				// 10 below the failure maximum.
				return new ScaleTolerance
				{
					Mode = ScaleToleranceMode.SymmetricalRange1,
					IsSymmetric = false,
					MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 20f,
					MaxFailed = 30f
				};
			}

			// Vertical repeats the horizontal values exactly.
			if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
			{
				return new ScaleTolerance
				{
					Mode = ScaleToleranceMode.SymmetricalRange1,
					IsSymmetric = false,
					MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 20f,
					MaxFailed = 30f
				};
			}

			return base.GetDefaultTolerance(id, toleranceGroup, type);
		}
	}
}
