/*
 * Gives one wave-scan scale its default limits. For the horizontal and vertical groups,
 * GetDefaultTolerance builds a new ScaleTolerance with fixed minima and maxima chosen by default
 * type. Anything else is delegated to the base settings class, so only these two groups differ
 * from the base behavior.
 */
using System;

using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
	public class WaveScanScaleFordOrangePeelSettings : WaveScanScaleSettings
	{
		public WaveScanScaleFordOrangePeelSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanFordOrangePeel, PhysicalDeviceDictionary.WaveScanFordOrangePeel, true, true, true, true) { }

		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
		{
			// Guid comparison means an equal-Guid group matches even when it is a different
			// object, while a null group throws NullReferenceException. A Data request returns 60,
			// 65, NaN, NaN, and any other type returns 60, 65, 0, 0.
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

			// The vertical minima are 40 failed and 45 warning, 20 lower than the horizontal ones.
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
