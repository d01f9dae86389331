/*
 * Tolerance group fascade for a WaveScan scale, with an optional tolerance property and a
 * standard-error float. The tolerance is created only when withTolerances is true. It is seeded
 * from the parent scale's GetDefaultTolerance with id 1 and the Data type, and bounded by the
 * allowed min and max values and the can-set flags. StdError always exists, with a default of 0.
 * The parent's IsEdit switch calls BeginEdit and EndEdit on each group.
 */
using System.Linq;
using Lorvenex.Data.Model;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleGroupSettings : ToleranceScaleGroupSettingsFascade
    {
        /// <summary>
        /// This is null when the group was built without tolerances.
        /// </summary>
        public InheritancePropertyScaleTolerance Tolerance { get; private set; }
        public InheritancePropertyFloat StdError { get; private set; }

        public WaveScanScaleGroupSettings(WaveScanScaleSettings parent,
                                          ToleranceGroup toleranceGroup,
                                          bool withTolerances,
                                          bool canSetMinFailed = true,
                                          bool canSetMinWarning = true,
                                          bool canSetMaxWarning = true,
                                          bool canSetMaxFailed = true,
                                          float? minValueAllowed = null,
                                          float? maxValueAllowed = null) : base(parent, toleranceGroup)
        {
            if (withTolerances)
            {
                Tolerance = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_WaveScanScaleGroupTolerance), parent.GetDefaultTolerance(1, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data), canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed)
                {
                    MaxValueAllowed = maxValueAllowed,
                    MinValueAllowed = minValueAllowed
                });
            }

            StdError = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_WaveScanScaleGroupStdError), 0));
        }

        protected override bool OnCanMakeDefault(InheritanceProperty property)
        {
            // StdError can never be made a default value. Every other property follows the base
            // rule.
            if (StdError == property)
            {
                return false;
            }

            return base.OnCanMakeDefault(property);
        }

        internal override void BeginEdit()
        {
            // Reads each effective limit and writes it straight back through its setter, in the
            // order Target, upper limits, symmetry, lower limits, Mode.
            Properties.OfType<InheritancePropertyScaleTolerance>().ForEach(p =>
            {
                p.Target = p.Target;
                p.MaxFailed = p.MaxFailed;
                p.MaxWarning = p.MaxWarning;
                p.SetIsSymmetric(p.IsSymmetric, false);
                p.MinFailed = p.MinFailed;
                p.MinWarning = p.MinWarning;
                p.Mode = p.Mode;
            });
        }

        internal override void EndEdit()
        {
            // Raises a property change on each tolerance property so bound views re-read its
            // values after editing ends.
            Properties.OfType<InheritancePropertyScaleTolerance>().ForEach(p =>
            {
                p.RaisePropertyChanged();
            });
        }

    }
}
