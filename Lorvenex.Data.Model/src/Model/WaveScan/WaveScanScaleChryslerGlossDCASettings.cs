/*
 * Overrides the default tolerances of one wave-scan scale. Horizontal and vertical groups get
 * fixed minimum limits, and each maximum depends only on the requested default type. Any other
 * group falls through to the base implementation, and every call returns a newly built
 * ScaleTolerance.
 */
using System;

using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
	public class WaveScanScaleChryslerGlossDCASettings : WaveScanScaleSettings
	{
		public WaveScanScaleChryslerGlossDCASettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanChryslerGlossDCA, PhysicalDeviceDictionary.WaveScanChryslerGlossDCA, true, true, true, true) { }

		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
		{
			// The comparison is by Guid, so any group carrying Horizontal's Guid matches. A null
			// group throws NullReferenceException here. The result is MinFailed 60 and MinWarning
			// 65, with MaxWarning and MaxFailed NaN for Data and 0 otherwise.
			if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
			{
				return new ScaleTolerance
				{
					Mode = ScaleToleranceMode.SymmetricalRange1,
					IsSymmetric = false,
					MinFailed = 60f,
					MinWarning = 65f,
					MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f
				};
			}

			// The vertical lower limits, 40 failed and 45 warning, are each 20 below the
			// horizontal ones and keep the same gap of 5.
			if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
			{
				return new ScaleTolerance
				{
					Mode = ScaleToleranceMode.SymmetricalRange1,
					IsSymmetric = false,
					MinFailed = 40f,
					MinWarning = 45f,
					MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f
				};
			}

			return base.GetDefaultTolerance(id, toleranceGroup, type);
		}
	}
}
