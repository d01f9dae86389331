/*
 * Supplies the default tolerances for one wave-scan scale, using the same minima for both the
 * horizontal and the vertical group. Each of these groups gets a new ScaleTolerance whose maxima
 * are NaN for Data and 0 otherwise. Other groups fall back to the base class.
 */
using System;

using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
	public class WaveScanScaleGMDOISettings : WaveScanScaleSettings
	{
		public WaveScanScaleGMDOISettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanGMDOI, PhysicalDeviceDictionary.WaveScanGMDOI, true, true, true, true) { }

		/// <summary>
		/// The two branches build identical objects, so a Horizontal request and a Vertical request
		/// return equal values. An example is 75, 80, NaN, NaN for Data. Groups are matched by
		/// Guid, and a null group throws NullReferenceException.
		/// </summary>
		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
		{
			if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
			{
				// MinWarning 80 is 5 above MinFailed 75.
				return new ScaleTolerance
				{
					Mode = ScaleToleranceMode.SymmetricalRange1,
					IsSymmetric = false,
					MinFailed = 75f,
					MinWarning = 80f,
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
					MinFailed = 75f,
					MinWarning = 80f,
					MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f,
					MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f
				};
			}

			return base.GetDefaultTolerance(id, toleranceGroup, type);
		}
	}
}
