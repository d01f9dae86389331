/*
 * Overrides GetDefaultTolerance so that one wave-scan scale has fixed lower limits for the
 * horizontal and vertical groups, while upper limits depend on the default type. Other groups use
 * the base class defaults. A new ScaleTolerance is allocated on every call, so results are never
 * shared between callers.
 */
using System;

using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
	public class WaveScanScaleFordCompSettings : WaveScanScaleSettings
	{
		public WaveScanScaleFordCompSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanFordComp, PhysicalDeviceDictionary.WaveScanFordComp, true, true, true, true) { }

		/// <summary>
		/// The horizontal check comes first, and it compares Guids, so a null group throws
		/// NullReferenceException. For example, a Data request for Vertical returns 40, 45, NaN,
		/// NaN, and any other type returns 40, 45, 0, 0.
		/// </summary>
		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
		{
			// Horizontal limits are 60 failed and 65 warning.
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
