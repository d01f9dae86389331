/*
 * Holds the cloud-runner tolerance settings as nine scale children created in the constructor,
 * each reachable through its own property. When tolerances are enabled, the scales offered to the
 * base class are filtered so that an active scale appears only if one of its group tolerances has
 * a value. GetTolerance first finds the scale whose parameter for a given angle is the given
 * device parameter. It then returns that scale's tolerance for the requested group and angle, or
 * null wherever a step finds nothing.
 */
namespace Lorvenex.Data.Model.CloudRunner
{
  using System.Collections.Generic;
  using System.Linq;
  using Lorvenex.Data.Common;

  public class CloudRunnerSettings : ToleranceSettingsFascade
  {
    public CloudRunnerScaleSettings Mottling { get; private set; }

    public CloudRunnerScaleSettings Texture { get; private set; }

    public CloudRunnerScaleSettings Striping { get; private set; }

    public CloudRunnerScaleSettings Me { get; private set; }

    public CloudRunnerScaleSettings Mi { get; private set; }

    public CloudRunnerScaleSettings Md { get; private set; }

    public CloudRunnerScaleSettings Mf { get; private set; }

    public CloudRunnerScaleSettings Mg { get; private set; }

    public CloudRunnerScaleSettings Mh { get; private set; }

    #region construction

    public CloudRunnerSettings(InheritanceFascadeRoot root, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection, bool withTolerances)
      : base(root, parent, propertyCollection, withTolerances)
    {
      this.Mottling = this.Add(new CloudRunnerScaleMottlingSettings(this));
      this.Texture = this.Add(new CloudRunnerScaleTextureSettings(this));
      this.Striping = this.Add(new CloudRunnerScaleStripingSettings(this));
      this.Md = this.Add(new CloudRunnerScaleMdSettings(this));
      this.Me = this.Add(new CloudRunnerScaleMeSettings(this));
      this.Mf = this.Add(new CloudRunnerScaleMfSettings(this));
      this.Mg = this.Add(new CloudRunnerScaleMgSettings(this));
      this.Mh = this.Add(new CloudRunnerScaleMhSettings(this));
      this.Mi = this.Add(new CloudRunnerScaleMiSettings(this));
    }

    #endregion construction

    #region overrides


    protected override IEnumerable<ToleranceScaleSettingsFascade> GetAvailableScaleSettings()
    {
      // Without tolerances the base list is used unchanged; ToList builds the filtered list fresh
      // on each call.
      return this.WithTolerances ? this.Children.OfType<CloudRunnerScaleSettings>().Where(this.IsAvailable).ToList() : base.GetAvailableScaleSettings();
    }

    #endregion overrides

    public InheritancePropertyScaleTolerance GetTolerance(ToleranceGroup group, DeviceScaleParameter scale)
    {
      // Matches by equality with the scale's own parameter for scale.Angle, so only the scale that
      // owns this parameter at that angle is found.
      CloudRunnerScaleSettings s = this.ScaleSettings.OfType<CloudRunnerScaleSettings>().FirstOrDefault(s2 => s2.GetDeviceScaleParameterFromAngle(scale.Angle) == scale);
      // The null-conditional chain yields null when no scale or no group matches, for example when
      // the settings were built without tolerances.
      return s?.ToleranceGroups?.FirstOrDefault(g => Equals(g.ToleranceGroup, group))?.GetScaleTolerance(scale.Angle);
    }

    #region Tolerances


    /// <summary>
    /// Inactive scales pass unconditionally; active scales pass only when a group tolerance has a
    /// value, which is checked with HasValue and not HasCurrentValue.
    /// </summary>
    private bool IsAvailable(CloudRunnerScaleSettings item)
    {
      // Wenn Skala nicht aktiv, kann sie angezeigt werden
      if (item.IsActive == false)
      {
        return true;
      }

      // Skala zeigen, wenn mindestens eine Tolleranz aktiv ist.
      return item.Children.OfType<CloudRunnerScaleGroupSettings>().SelectMany(i => i.Properties.OfType<InheritancePropertyScaleTolerance>()).Any(t => t.HasValue);
    }

    #endregion
  }
}
