/*
 * Defines the default tolerances for one wave-scan scale. The horizontal and vertical groups get
 * hard-coded minimum failed and warning values. The maximum values come only from the default
 * type: NaN for Data and 0 for every other type. All remaining groups use the base class result,
 * and each call returns a new object.
 */
using System;

using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
	public class WaveScanScaleFordSharpnessSettings : WaveScanScaleSettings
	{
		public WaveScanScaleFordSharpnessSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanFordSharpness, PhysicalDeviceDictionary.WaveScanFordSharpness, true, true, true, true) { }

		/// <summary>
		/// A null toleranceGroup throws NullReferenceException at the first Guid comparison. Only
		/// Horizontal and Vertical are overridden here.
		/// </summary>
		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
		{
			if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
			{
				// Horizontal gives 60 failed and 65 warning, a gap of 5.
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

			// Vertical gives 40 failed and 45 warning, and unmatched groups continue to the base
			// call.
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
