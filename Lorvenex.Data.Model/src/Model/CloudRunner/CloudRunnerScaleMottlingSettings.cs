/*
 * Binds the mottling CloudRunner scale to its id and per-angle device scales; unlike the M-series
 * scales, its defaults use MinMax mode with fixed upper limits.
 */
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.CloudRunner
{
	public class CloudRunnerScaleMottlingSettings : CloudRunnerScaleSettings
	{
		public CloudRunnerScaleMottlingSettings(CloudRunnerSettings parent)
			: base(parent, NumberRange.Id_CloudRunnerMottling, PhysicalDeviceDictionary.CloudRunnerMottling15, PhysicalDeviceDictionary.CloudRunnerMottling45, PhysicalDeviceDictionary.CloudRunnerMottling60)
		{
		}

		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
		{
			// Only the lower limits depend on type (NaN for Data, 0 otherwise); MaxWarning 5.25 is
			// three quarters of MaxFailed 7.0 on every call.
			return new ScaleTolerance
			{
				Mode = ScaleToleranceMode.MinMax,
				IsSymmetric = false,
				MaxFailed = 7.0f,
				MaxWarning = 5.25f,
				MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
				MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
			};
		}
	}
}
