/*
 * Holds one tolerance group of a HazeGard scale as a single Tolerance property, seeded from the
 * parent scale's default Data tolerance for the property id. BeginEdit writes every tolerance
 * value back through its setter, and EndEdit raises a property change for each tolerance property,
 * so an edit is bracketed by these two calls.
 */
using System.Linq;

namespace Lorvenex.Data.Model.HazeGard
{
    public class HazeGardScaleGroupSettings : ToleranceScaleGroupSettingsFascade
    {
        public InheritancePropertyScaleTolerance Tolerance { get; private set; }
        public HazeGardScaleGroupSettings(ToleranceScaleSettingsFascade parent, ToleranceGroup toleranceGroup, NumberRange.NumberRangeId propId) : base(parent, toleranceGroup)
        {
            // propId.Id is passed as the tolerance id, so a parent override could vary defaults by
            // id; the HazeGard overrides in this document ignore it.
            this.Tolerance = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(propId), parent.GetDefaultTolerance(propId.Id, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data), 0, 100));
            Tolerance.ReturnDefaultValue = null;
          
        }

        internal override void BeginEdit()
        {
            this.Properties.OfType<InheritancePropertyScaleTolerance>().ForEach(p =>
            {
                p.Target = p.Target;
                p.MaxFailed = p.MaxFailed;
                p.MaxWarning = p.MaxWarning;
                p.SetIsSymmetric(p.IsSymmetric);
                p.MinFailed = p.MinFailed;
                p.MinWarning = p.MinWarning;
                p.Mode = p.Mode;
            });
        }

        internal override void EndEdit()
        {
            this.Properties.OfType<InheritancePropertyScaleTolerance>().ForEach(p =>
            {
                p.RaisePropertyChanged();
            });
        }

    }
}
