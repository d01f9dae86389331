/*
 * Binds the Md CloudRunner scale to its number-range id and to the device scales for angles 15, 45
 * and 60, and supplies the defaults each angle's group property starts from.
 */
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.CloudRunner
{
	public class CloudRunnerScaleMdSettings : CloudRunnerScaleSettings
	{
		public CloudRunnerScaleMdSettings(CloudRunnerSettings parent)
			: base(parent, NumberRange.Id_CloudRunnerMd, PhysicalDeviceDictionary.CloudRunnerM15d, PhysicalDeviceDictionary.CloudRunnerM45d, PhysicalDeviceDictionary.CloudRunnerM60d)
		{
		}

		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
		{
			// id and group are ignored: every call gives Absolute, asymmetric limits, all NaN for
			// Data defaults and 0 for any other type.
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
