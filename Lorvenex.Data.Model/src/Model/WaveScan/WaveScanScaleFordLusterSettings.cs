/*
 * Returns default tolerances for one wave-scan scale, by group and default type. Horizontal and
 * vertical groups each get a newly built ScaleTolerance with constant minima. Their maxima are NaN
 * when the type is Data and 0 otherwise. Every other group is handled by the base class.
 */
using System;

using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
	public class WaveScanScaleFordLusterSettings : WaveScanScaleSettings
	{
		public WaveScanScaleFordLusterSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanFordLuster, PhysicalDeviceDictionary.WaveScanFordLuster, true, true, true, true) { }

		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
		{
			// The group is matched by Guid, and a null argument throws NullReferenceException.
			// Horizontal uses MinFailed 60 and MinWarning 65, which puts the warning limit 5 above
			// the failure limit.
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

			// Vertical keeps the same shape at 40 and 45. Unmatched groups fall through to
			// base.GetDefaultTolerance with their arguments unchanged.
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
