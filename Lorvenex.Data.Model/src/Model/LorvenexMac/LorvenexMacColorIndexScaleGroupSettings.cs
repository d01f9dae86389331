/*
 * Models one tolerance group (horizontal or vertical) of a colour index scale, holding a single
 * scale tolerance. The tolerance's defaults come from the parent's GetDefaultTolerance for the
 * Data type, and its allowed minimum and maximum are passed in from the parent. BeginEdit and
 * EndEdit bracket an edit: BeginEdit assigns each valued tolerance's fields to themselves, and
 * EndEdit raises their change notifications. A change to any of the four limit fields raises
 * ToleranceChanged, which the parent scale relays.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
  using System;
  using System.Linq;

  public class LorvenexMacColorIndexScaleGroupSettings : ToleranceScaleGroupSettingsFascade
  {
    public event EventHandler ToleranceChanged;

    public InheritancePropertyScaleTolerance Tolerance { get; }

    public LorvenexMacColorIndexScaleGroupSettings(LorvenexMacColorIndexScaleSettings parent, ToleranceGroup toleranceGroup, float? minValueAllowed = null, float? maxValueAllowed = null)
      : base(parent, toleranceGroup)
    {
      this.Tolerance = this.AddProp(new InheritancePropertyScaleTolerance(
        this.PropertyCollection,
        new PropertyIdentifier(NumberRange.Id_LorvenexMacColorIndexScaleGroupTolerance),
        parent.GetDefaultTolerance(NumberRange.Id_LorvenexMacColorIndexScaleGroupTolerance.Id, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data),
        true,
        true,
        true,
        true,
        false)
      {
        MinValueAllowed = minValueAllowed,
        MaxValueAllowed = maxValueAllowed,
      });

      this.Caption = Lorvenex.Properties.Resources.All;
    }

    internal override void BeginEdit()
    {
      // Only tolerances with a value are touched, and the symmetric flag goes through
      // SetIsSymmetric rather than through a setter.
      foreach (var property in this.Properties.OfType<InheritancePropertyScaleTolerance>())
      {
        if (!property.HasValue)
        {
          continue;
        }

        property.Target = property.Target;
        property.MaxFailed = property.MaxFailed;
        property.MaxWarning = property.MaxWarning;
        property.SetIsSymmetric(property.IsSymmetric);
        property.MinFailed = property.MinFailed;
        property.MinWarning = property.MinWarning;
        property.Mode = property.Mode;
      }
    }

    internal override void EndEdit()
    {
      foreach (var property in this.Properties.OfType<InheritancePropertyScaleTolerance>())
      {
        // Raised for every tolerance, including those that BeginEdit skipped for having no value.
        property.RaisePropertyChanged();
      }
    }

    internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
    {
      base.OnInheritancePropertyChanged(property, propertyName);

      // Only the four limit fields raise ToleranceChanged; changes to Target, Mode or symmetry do
      // not.
      if (propertyName == nameof(this.Tolerance.MaxFailed) || propertyName == nameof(this.Tolerance.MinFailed) || propertyName == nameof(this.Tolerance.MaxWarning) || propertyName == nameof(this.Tolerance.MinWarning))
      {
        this.OnToleranceChanged();
      }
    }

    protected override bool OnCanMergeProperty(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options, InheritanceProperty property)
    {
      // The group's own tolerance can be merged only when it has a value; any other property falls
      // back to the base rule.
      if (ReferenceEquals(this.Tolerance, property))
      {
        return this.Tolerance.HasValue;
      }

      return base.OnCanMergeProperty(standard, type, options, property);
    }

    protected virtual void OnToleranceChanged()
    {
      this.ToleranceChanged?.Invoke(this, EventArgs.Empty);
    }
  }
}
