/*
 * Represents a colour index scale tied to one device scale parameter, which is either given
 * directly or looked up from a LorvenexMacIndex. With tolerances enabled it creates a horizontal
 * and a vertical group, passing on the optional allowed range. It relays each group's
 * ToleranceChanged as its own event, with the changed group as sender. A pass/fail flag defaulting
 * to true is always added and takes part in the edit bracket alongside the base.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Lorvenex.Data.Common;

  public class LorvenexMacColorIndexScaleSettings : ToleranceScaleSettingsFascade
  {
    public event EventHandler ToleranceChanged;

    public LorvenexMacIndex ScaleType { get; }

    public InheritancePropertyBool PassFail { get; }

    public DeviceScaleParameter DeviceParameter { get; }

    private readonly float? minValueAllowed = null;

    private readonly float? maxValueAllowed = null;

    /// <summary>
    /// The index overload resolves the device parameter before chaining; ScaleType is set only
    /// here, so it keeps its default when the other constructor is called directly.
    /// </summary>
    public LorvenexMacColorIndexScaleSettings(ToleranceSettingsFascade parent, NumberRange.NumberRangeId id, LorvenexMacIndex lorvenexMacIndex, float? minValueAllowed = null, float? maxValueAllowed = null)
      : this(parent, id, PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetLorvenexMacIndexScale(lorvenexMacIndex), minValueAllowed, maxValueAllowed)
    {
      this.ScaleType = lorvenexMacIndex;
    }

    public LorvenexMacColorIndexScaleSettings(ToleranceSettingsFascade parent, NumberRange.NumberRangeId id, DeviceScaleParameter deviceScale, float? minValueAllowed = null, float? maxValueAllowed = null)
      : base(parent.Root, parent, id)
    {
      // Stored before CreateTolerances runs, because the groups are built from these fields.
      this.minValueAllowed = minValueAllowed;
      this.maxValueAllowed = maxValueAllowed;

      this.DeviceParameter = deviceScale;

      if (parent.WithTolerances)
      {
        this.CreateTolerances();
      }

      // Added after the tolerance groups, and added whether or not tolerances exist.
      this.PassFail = this.AddProp(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ScalePassFail), true));
    }

    public IEnumerable<LorvenexMacColorIndexScaleGroupSettings> ToleranceGroups => this.Children.OfType<LorvenexMacColorIndexScaleGroupSettings>();

    protected override void BeginEdit(bool value)
    {
      base.BeginEdit(value);
      this.PassFail.Value = this.PassFail.Value;
    }

    protected override void EndEdit(bool value)
    {
      base.EndEdit(value);
      this.RaisePropertyChanged(nameof(this.PassFail));
    }

    protected virtual void CreateTolerances()
    {
      var horizontalGroup = new LorvenexMacColorIndexScaleGroupSettings(this, ToleranceGroup.Horizontal, this.minValueAllowed, this.maxValueAllowed);
      this.Add(horizontalGroup);
      // Subscribed right after the group is added, so changes to each group's limits surface
      // through this scale's event.
      horizontalGroup.ToleranceChanged += this.HandleToleranceChanged;

      var verticalGroup = new LorvenexMacColorIndexScaleGroupSettings(this, ToleranceGroup.Vertical, this.minValueAllowed, this.maxValueAllowed);
      this.Add(verticalGroup);
      verticalGroup.ToleranceChanged += this.HandleToleranceChanged;
    }

    protected void HandleToleranceChanged(object sender, EventArgs e)
    {
      // The handler is attached only to groups in CreateTolerances, which is what the cast relies
      // on.
      this.OnToleranceChanged((LorvenexMacColorIndexScaleGroupSettings)sender);
    }

    protected virtual void OnToleranceChanged(LorvenexMacColorIndexScaleGroupSettings scaleGroupSettings)
    {
      // The sender passed on is the group that changed, not this scale.
      this.ToleranceChanged?.Invoke(scaleGroupSettings, EventArgs.Empty);
    }

    /// <summary>
    /// All four limits are NaN for Data and 0 otherwise; the group constructor requests the Data
    /// variant, so new groups start with NaN limits.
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
        MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0.0f,
      };
    }
  }
}
