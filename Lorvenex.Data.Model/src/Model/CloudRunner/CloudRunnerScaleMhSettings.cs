/*
 * Binds the Mh CloudRunner scale to its number-range id and to the device scales for angles 15, 45
 * and 60, and supplies the defaults each angle's group property starts from.
 */
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.CloudRunner
{
	public class CloudRunnerScaleMhSettings : CloudRunnerScaleSettings
	{
		public CloudRunnerScaleMhSettings(CloudRunnerSettings parent)
			: base(parent, NumberRange.Id_CloudRunnerMh, PhysicalDeviceDictionary.CloudRunnerM15h, PhysicalDeviceDictionary.CloudRunnerM45h, PhysicalDeviceDictionary.CloudRunnerM60h)
		{
		}

		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
		{
			// id and group play no part here; limits are Absolute and asymmetric, NaN for Data
			// defaults and 0 for any other type.
			return new ScaleTolerance
			{
				Mode = ScaleToleranceMode.Absolute,
				IsSymmetric = false,
				MaxFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
				MaxWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
				MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
				MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
			};
		}
	}
}
