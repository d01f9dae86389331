/*
 * Represents one cloud-runner scale that carries three device scale parameters, one for each
 * measuring angle (15, 45 and 60). When the parent settings were built with tolerances, it also
 * holds a horizontal and a vertical tolerance group as children. The angle lookups map an integer
 * or a ScaleAngle onto the matching parameter and return null for any other angle. Activate turns
 * the scale on and writes default tolerances for the chosen angles into each relevant collection
 * of the root. Deactivate clears one tolerance and turns the scale off once no tolerance in any
 * group still has a current value. Both methods then ask the parent to refresh its scale
 * collections and raise the root's collection-changed notification, in that order.
 */
namespace Lorvenex.Data.Model.CloudRunner
{
  using System.Collections.Generic;
  using System.Linq;
  using Lorvenex.Data.Common;

  public class CloudRunnerScaleSettings : ToleranceScaleSettingsFascade
  {
    public CloudRunnerScaleSettings(CloudRunnerSettings parent, NumberRange.NumberRangeId id, DeviceScaleParameter deviceParameter15, DeviceScaleParameter deviceParameter45, DeviceScaleParameter deviceParameter60)
      : base(parent.Root, parent, id)
    {
      this.DeviceScaleParameterAngle15 = deviceParameter15;
      this.DeviceScaleParameterAngle45 = deviceParameter45;
      this.DeviceScaleParameterAngle60 = deviceParameter60;

      // Without tolerances no groups are added, so ToleranceGroups is empty and IsAngleActive
      // returns false for every angle.
      if (parent.WithTolerances == false)
      {
        return;
      }

      this.Add(new CloudRunnerScaleGroupSettings(this, ToleranceGroup.Horizontal));
      this.Add(new CloudRunnerScaleGroupSettings(this, ToleranceGroup.Vertical));
    }

    public IEnumerable<CloudRunnerScaleGroupSettings> ToleranceGroups => this.Children.OfType<CloudRunnerScaleGroupSettings>();

    public DeviceScaleParameter DeviceScaleParameterAngle15 { get; }

    public DeviceScaleParameter DeviceScaleParameterAngle45 { get; }

    public DeviceScaleParameter DeviceScaleParameterAngle60 { get; }

    /// <summary>
    /// Integer overload: for example, 45 yields the 45° parameter, and any value other than 15, 45
    /// or 60, such as 30, yields null.
    /// </summary>
    public DeviceScaleParameter GetDeviceScaleParameterFromAngle(int angle)
    {
      switch (angle)
      {
        case 15:
          return this.DeviceScaleParameterAngle15;
        case 45:
          return this.DeviceScaleParameterAngle45;
        case 60:
          return this.DeviceScaleParameterAngle60;
        default:
          return null;
      }
    }

    /// <summary>
    /// Enum values outside the three handled cases fall through to null.
    /// </summary>
    public DeviceScaleParameter GetDeviceScaleParameterFromAngle(ScaleAngle angle)
    {
      switch (angle)
      {
        case ScaleAngle.Angle15:
          return this.DeviceScaleParameterAngle15;
        case ScaleAngle.Angle45:
          return this.DeviceScaleParameterAngle45;
        case ScaleAngle.Angle60:
          return this.DeviceScaleParameterAngle60;
      }

      return null;
    }

    /// <summary>
    /// The match is made by Id and not by reference, and all three parameters are read, so each
    /// must be set.
    /// </summary>
    public bool HasScaleId(int id)
    {
      return this.DeviceScaleParameterAngle15.Id == id
        || this.DeviceScaleParameterAngle45.Id == id
        || this.DeviceScaleParameterAngle60.Id == id;
    }

    /// <summary>
    /// An angle counts as active only when the scale itself is active and at least one tolerance
    /// group has a current value for that angle; unsupported angles return false.
    /// </summary>
    public bool IsAngleActive(int angle)
    {
      if (this.IsActive == false)
      {
        return false;
      }

      switch (angle)
      {
        case 15:
          return this.Children.OfType<CloudRunnerScaleGroupSettings>().FirstOrDefault(g => g.Angle15.HasCurrentValue) != null;
        case 45:
          return this.Children.OfType<CloudRunnerScaleGroupSettings>().FirstOrDefault(g => g.Angle45.HasCurrentValue) != null;
        case 60:
          return this.Children.OfType<CloudRunnerScaleGroupSettings>().FirstOrDefault(g => g.Angle60.HasCurrentValue) != null;
      }

      return false;
    }

    /// <summary>
    /// The flags choose which angles receive defaults; a false flag leaves that angle untouched
    /// instead of clearing it.
    /// </summary>
    public void Activate(bool angle15, bool angle45, bool angle60)
    {
      // Aktiviere Skala
      this.ActivateInternal();

      // Aktiviere alle Winkel
      foreach (CloudRunnerScaleGroupSettings scaleGroup in Children.OfType<CloudRunnerScaleGroupSettings>())
      {
        // The targets are the root collection plus each descendant collection that has a current
        // collection; this query is evaluated again for each group.
        foreach (var collection in this.Root.GetDescendantsWithCurrent().Where(c => c == this.Root.GetRootCollection() || PropertyCollection.GetCurrentCollection(false, c) != null))
        {
          if (angle15)
          {
            scaleGroup.Angle15.MakeDefault(scaleGroup, collection);
          }
          if (angle45)
          {
            scaleGroup.Angle45.MakeDefault(scaleGroup, collection);
          }
          if (angle60)
          {
            scaleGroup.Angle60.MakeDefault(scaleGroup, collection);
          }
        }
      }

      (this.Parent as ToleranceSettingsFascade)?.RefreshScaleSettingCollections();

      // Raised last, after activation, the defaults and the parent refresh have all been applied.
      Root.OnCollectionChanged(this, PropertyCollection);
    }

    /// <summary>
    /// A null identifier returns at once, with no parent refresh and no change notification.
    /// </summary>
    public void Deactivate(PropertyIdentifier identifier)
    {
      if (identifier == null)
      {
        return;
      }

      // Entferne alle gesetzten Toleranzen
      foreach (CloudRunnerScaleGroupSettings scaleGroup in Children.OfType<CloudRunnerScaleGroupSettings>())
      {
        // The tolerance is matched by Identifier.Id; a group without one yields null and the
        // null-conditional call skips it.
        InheritancePropertyScaleTolerance tolerance = scaleGroup.Properties.OfType<InheritancePropertyScaleTolerance>().FirstOrDefault(t => t.Identifier.Id == identifier.Id);
        tolerance?.ClearDescendantsWithCurrent(scaleGroup);
      }

      // Every scale tolerance in every group is checked, so any other tolerance that still has a
      // current value keeps the scale active.
      if (this.Children.OfType<CloudRunnerScaleGroupSettings>().SelectMany(i => i.Properties.OfType<InheritancePropertyScaleTolerance>(), (i, t) => new { Owner = i, Tolerance = t })
        .Where(a => a.Tolerance.HasCurrentValue).Select(a => a.Tolerance).Any() == false)
      {
        // Wenn keine weiteren Toleranzen für diese Skala gesetzt sind, entferne die Skala.
        this.DeactivateInternal();
      }

      (this.Parent as ToleranceSettingsFascade)?.RefreshScaleSettingCollections();

      Root.OnCollectionChanged(this, PropertyCollection);
    }
  }
}
