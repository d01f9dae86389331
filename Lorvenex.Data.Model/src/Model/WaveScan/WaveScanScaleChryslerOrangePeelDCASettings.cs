/*
 * Provides per-group default tolerances for one wave-scan scale. Horizontal and vertical requests
 * get hard-coded minimum failed and warning limits, and their maxima switch between NaN and 0 by
 * default type. Every other group is answered by the base class, and each call returns a new
 * ScaleTolerance instance.
 */
using System;

using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
	public class WaveScanScaleChryslerOrangePeelDCASettings : WaveScanScaleSettings
	{
		/// <summary>
		/// The id comes from NumberRange and the device entry from PhysicalDeviceDictionary. Both
		/// are forwarded with the parent and four true flags to the base constructor.
		/// </summary>
		public WaveScanScaleChryslerOrangePeelDCASettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanChryslerOrangePeel, PhysicalDeviceDictionary.WaveScanChryslerOrangePeelDCA, true, true, true, true) { }

		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
		{
			// Guid equality selects the group, and a null toleranceGroup throws
			// NullReferenceException. For a Data request Horizontal yields 60, 65, NaN, NaN, and
			// for any other type it yields 60, 65, 0, 0.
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

			// Vertical follows the same pattern with 40 and 45 as lower limits.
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
