/*
 * Gives one wave-scan scale default tolerances with small integer-valued minima. The horizontal
 * and vertical groups each get a fresh ScaleTolerance, whose maxima are NaN for Data and 0
 * otherwise. Every other group is deferred to the base class.
 */
using System;

using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
	public class WaveScanScaleGMRatingSettings : WaveScanScaleSettings
	{
		public WaveScanScaleGMRatingSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanGMRating, PhysicalDeviceDictionary.WaveScanGMRating, true, true, true, true) { }

		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
		{
			// Matching is by Guid, and a null group throws NullReferenceException. Horizontal has
			// MinFailed 6 and MinWarning 7, one unit apart.
			if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
			{
				return new ScaleTolerance
				{
					Mode = ScaleToleranceMode.SymmetricalRange1,
					IsSymmetric = false,
					MinFailed = 6f,
					MinWarning = 7f,
					MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f
				};
			}

			// Vertical sits 2 lower, at 4 failed and 5 warning. For example, a non-Data request
			// returns 4, 5, 0, 0.
			if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
			{
				return new ScaleTolerance
				{
					Mode = ScaleToleranceMode.SymmetricalRange1,
					IsSymmetric = false,
					MinFailed = 4f,
					MinWarning = 5f,
					MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f
				};
			}

			return base.GetDefaultTolerance(id, toleranceGroup, type);
		}
	}
}
