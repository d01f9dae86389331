/*
 * Binds the Mf CloudRunner scale to its number-range id and to the device scales for angles 15, 45
 * and 60, and supplies the defaults each angle's group property starts from.
 */
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.CloudRunner
{
	public class CloudRunnerScaleMfSettings : CloudRunnerScaleSettings
	{
		public CloudRunnerScaleMfSettings(CloudRunnerSettings parent)
			: base(parent, Data.NumberRange.Id_CloudRunnerMf, PhysicalDeviceDictionary.CloudRunnerM15f, PhysicalDeviceDictionary.CloudRunnerM45f, PhysicalDeviceDictionary.CloudRunnerM60f)
		{
		}

		public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
		{
			// The same tolerance comes back for every id and group: Absolute, asymmetric, with all
			// four limits NaN for Data and 0 for any other type.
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
