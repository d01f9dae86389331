/*
 * Provides default tolerances for one wave-scan scale with upper limits only. For the horizontal
 * and vertical groups, MaxFailed is fixed at 30 and the remaining three limits are NaN for Data or
 * numeric otherwise. Other groups are handled by the base class, and each call returns a new
 * instance.
 */
using System;

using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
	public class WaveScanScaleWeSettings : WaveScanScaleSettings
	{
		public WaveScanScaleWeSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanWe, PhysicalDeviceDictionary.WaveScanWe, true, true, true, true) { }

		/// <summary>
		/// The group is selected by Guid comparison, so a null group throws NullReferenceException
		/// before any branch is chosen.
		/// </summary>
		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
		{
			if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
			{
				// Only MaxFailed stays constant. For Data the result is NaN, NaN, NaN, 30, and for
				// any other type it is 0, 0, 20, 30, with warning 10 below failure.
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

			// The vertical group returns the same values as the horizontal group.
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
