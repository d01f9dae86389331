/*
 * Texture scale of the cloud runner, bound to the three texture device parameters, whose default
 * tolerance sets no fixed limits.
 */
namespace Lorvenex.Data.Model.CloudRunner
{
  using Lorvenex.Data.Common;

  public class CloudRunnerScaleTextureSettings : CloudRunnerScaleSettings
  {
    public CloudRunnerScaleTextureSettings(CloudRunnerSettings parent)
      : base(parent, NumberRange.Id_CloudRunnerTexture, PhysicalDeviceDictionary.CloudRunnerTexture15, PhysicalDeviceDictionary.CloudRunnerTexture45, PhysicalDeviceDictionary.CloudRunnerTexture60)
    {
    }

    /// <summary>
    /// All four limits depend only on the type: NaN for Data and 0 otherwise. For example, a Data
    /// request gives NaN for MaxFailed, and id and group are ignored.
    /// </summary>
    public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
    {
      return new ScaleTolerance
      {
        Mode = ScaleToleranceMode.MinMax,
        IsSymmetric = false,
        MaxFailed = type == DefaultToleranceType.Data ? float.NaN : 0.0f,
        MaxWarning = type == DefaultToleranceType.Data ? float.NaN : 0.0f,
        MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0.0f,
        MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0.0f
      };
    }
  }
}
