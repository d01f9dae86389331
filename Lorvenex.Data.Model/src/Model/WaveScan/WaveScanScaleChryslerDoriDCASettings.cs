/*
 * Supplies the default tolerances for one wave-scan scale. GetDefaultTolerance gives the
 * horizontal and vertical groups fixed lower limits and passes every other group to the base
 * class. Each call builds a new ScaleTolerance, so a caller can edit the result without changing
 * later defaults.
 */
using System;

using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
	public class WaveScanScaleChryslerDoriDCASettings : WaveScanScaleSettings
	{
		/// <summary>
		/// Passes the parent settings, this scale's NumberRange id, its PhysicalDeviceDictionary
		/// entry and four true flags unchanged to the base constructor.
		/// </summary>
		public WaveScanScaleChryslerDoriDCASettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanChryslerDoriDCA, PhysicalDeviceDictionary.WaveScanChryslerDoriDCA, true, true, true, true) { }

		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
		{
			// Groups are matched by Guid rather than by reference, and a null group throws
			// NullReferenceException here. For Horizontal, MinWarning 65 sits 5 above MinFailed
			// 60, and both upper limits are NaN for Data defaults and 0 for any other type.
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
