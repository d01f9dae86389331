/*
 * Produces default tolerances for one wave-scan scale in which every limit depends only on the
 * default type. For the horizontal and vertical groups, all four limits are NaN when the type is
 * Data and 0 for any other type. Both groups therefore always receive equal values, and the group
 * decides only whether the base class is consulted instead. Each call builds a new ScaleTolerance.
 */
using System;

using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
	public class WaveScanScaleIsuzuGDValueSettings : WaveScanScaleSettings
	{
		public WaveScanScaleIsuzuGDValueSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanIsuzuGD, PhysicalDeviceDictionary.WaveScanIsuzuGDValue, true, true, true, true) { }

		/// <summary>
		/// Groups are compared by Guid, and a null group throws NullReferenceException at the first
		/// check.
		/// </summary>
		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
		{
			if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
			{
				// Unlike scales with fixed minima, the minimum limits here also follow the type. A
				// Data request gives NaN, NaN, NaN, NaN, and any other type gives 0, 0, 0, 0.
				return new ScaleTolerance
				{
					Mode = ScaleToleranceMode.SymmetricalRange1,
					IsSymmetric = false,
					MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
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
					MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f
				};
			}
			// Groups other than Horizontal and Vertical reach this call with all three arguments
			// unchanged.
			return base.GetDefaultTolerance(id, toleranceGroup, type);
		}
	}
}
