/*
 * Striping scale of the cloud runner, bound to the three striping device parameters and supplying
 * its own default tolerance.
 */
namespace Lorvenex.Data.Model.CloudRunner
{
  using Lorvenex.Data.Common;

  public class CloudRunnerScaleStripingSettings : CloudRunnerScaleSettings
  {
    public CloudRunnerScaleStripingSettings(CloudRunnerSettings parent)
      : base(parent, NumberRange.Id_CloudRunnerStriping, PhysicalDeviceDictionary.CloudRunnerStriping15, PhysicalDeviceDictionary.CloudRunnerStriping45, PhysicalDeviceDictionary.CloudRunnerStriping60)
    {
    }

    /// <summary>
    /// MinMax, non-symmetric defaults with fixed maxima of 0.75 (failed) and 0.5 (warning); the
    /// minima are NaN for the Data type and 0 for any other type, and id and group are ignored.
    /// </summary>
    public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
    {
      return new ScaleTolerance
      {
        Mode = ScaleToleranceMode.MinMax,
        IsSymmetric = false,
        MaxFailed = 0.75f,
        MaxWarning = 0.5f,
        MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0.0f,
        MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0.0f
      };
    }
  }
}
