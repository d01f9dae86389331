/*
 * Builds the default tolerance for one wave-scan scale from the group and the default type. The
 * horizontal and vertical groups each get a fresh ScaleTolerance with fixed minimum limits, and
 * all other groups defer to the base class. Only the maxima vary with type: they are NaN for Data
 * and 0 otherwise.
 */
using System;

using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
	public class WaveScanScaleChryslerOverAllDCASettings : WaveScanScaleSettings
	{
		public WaveScanScaleChryslerOverAllDCASettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanChryslerChryslerOverAll, PhysicalDeviceDictionary.WaveScanChryslerOverAllDCA, true, true, true, true) { }

		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
		{
			// Matching uses Guid, so the group object need not be the same instance as Horizontal.
			// A null group throws NullReferenceException. The failed minimum 60 is 5 below the
			// warning minimum 65.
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

			// Vertical lowers both minima by 20, to 40 and 45. A group matching neither Guid
			// reaches the base call below unchanged.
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
