/*
 * Holds micro-gloss scale tolerance settings. Each scale builds a horizontal and a vertical group.
 * When tolerances are enabled on the parent settings, each group owns one inheritable tolerance
 * seeded from the scale's default. A change to any of the four limits inside a group raises the
 * group's ToleranceChanged, which the owning scale re-raises with the group as sender. BeginEdit
 * and EndEdit bracket an edit: the first writes every tolerance field back through its setter, the
 * second raises property-change notifications. The two concrete scales differ only in identifiers
 * and in an upper bound derived from a conversion factor.
 */
using Lorvenex.Data.Math;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model.MicroGloss
{
    /// <summary>
    /// One tolerance group, horizontal or vertical, of a micro-gloss scale; the owning scale
    /// creates it and subscribes to its ToleranceChanged.
    /// </summary>
    public class MicroGlossScaleGroupSettings : ToleranceScaleGroupSettingsFascade
    {
        /// <summary>
        /// Raised with this group as sender whenever a failed or warning limit of a contained
        /// tolerance changes.
        /// </summary>
        public event EventHandler ToleranceChanged;

        /// <summary>
        /// Stays null when the group was built without tolerances, so callers must check it before
        /// use.
        /// </summary>
        public InheritancePropertyScaleTolerance Tolerance { get; private set; }


        /// <summary>
        /// The can-set flags and the allowed bounds go straight to the tolerance; minValueAllowed
        /// and maxValueAllowed default to null here, unlike the scale constructor, whose minimum
        /// defaults to 0.
        /// </summary>
        public MicroGlossScaleGroupSettings(MicroGlossScaleSettings parent, ToleranceGroup toleranceGroup, bool withTolerances, bool canSetMinFailed = true, bool canSetMinWarning = true, bool canSetMaxWarning = true, bool canSetMaxFailed = true, float? minValueAllowed = null, float? maxValueAllowed = null, bool canSetTarget = true)
            : base(parent, toleranceGroup)
        {
            if (withTolerances)
            {
                // The seed comes from the owning scale's GetDefaultTolerance with the Data type,
                // which for horizontal and vertical groups yields relative, asymmetric limits that
                // are all NaN.
                Tolerance = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_MicroGlossScaleGroupTolerance), parent.GetDefaultTolerance(1, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data), canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed, canSetTarget) { MaxValueAllowed = maxValueAllowed, MinValueAllowed = minValueAllowed });
            }
        }

        /// <summary>
        /// Writes every tolerance field back through its own setter, so each setter runs with the
        /// value its getter currently reports; EndEdit later raises the matching notifications.
        /// </summary>
        internal override void BeginEdit()
        {
            foreach (var p in this.Properties.OfType<InheritancePropertyScaleTolerance>())
            {
                // Target is written first and Mode last; between them come the max-side limits,
                // then symmetry, then the min-side limits.
                p.Target = p.Target;
                p.MaxFailed = p.MaxFailed;
                p.MaxWarning = p.MaxWarning;
                p.SetIsSymmetric(p.IsSymmetric, false);
                p.MinFailed = p.MinFailed;
                p.MinWarning = p.MinWarning;
                p.Mode = p.Mode;
            }
        }

        /// <summary>
        /// Forwards to the base handler first, then filters by property name.
        /// </summary>
        internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
        {
            base.OnInheritancePropertyChanged(property, propertyName);
            // Only the four limit names count; changes to Target, Mode or symmetry do not raise
            // ToleranceChanged.
            if (propertyName == "MaxFailed" || propertyName == "MinFailed" || propertyName == "MaxWarning" || propertyName == "MinWarning")
            {
                OnToleranceChanged();
            }
        }

        /// <summary>
        /// Closes an edit opened by BeginEdit by raising a property-changed notification on each
        /// tolerance in the group.
        /// </summary>
        internal override void EndEdit()
        {
            foreach (var p in this.Properties.OfType<InheritancePropertyScaleTolerance>())
            {

                p.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Virtual hook for derived groups; the null-conditional call skips raising when nobody is
        /// subscribed.
        /// </summary>
        protected virtual void OnToleranceChanged()
        {
            ToleranceChanged?.Invoke(this, EventArgs.Empty);
        }
    }


    /// <summary>
    /// Base for one micro-gloss scale: it fixes the scale parameter and input limits at
    /// construction, creates the horizontal and vertical groups, and relays their tolerance
    /// changes.
    /// </summary>
    public abstract class MicroGlossScaleSettings
        : ToleranceScaleSettingsFascade
    {
        /// <summary>
        /// Kept from the constructor; the same flag values are also handed to both groups.
        /// </summary>
        private readonly bool canSetMinFailed;
        private readonly bool canSetMinWarning;
        private readonly bool canSetMaxWarning;
        private readonly bool canSetMaxFailed;
        private readonly float? minValueAllowed;
        private readonly float? maxValueAllowed;

        /// <summary>
        /// Tells whether this scale applies to the given gloss and thickness units; both shown
        /// subclasses check only the gloss unit.
        /// </summary>
        public abstract bool IsRelevantFor(UserTypeValue glossUnit, UserTypeValue thicknessUnit);

        /// <summary>
        /// minValueAllowed defaults to 0, so a scale that omits it passes a lower bound of 0 to
        /// both groups.
        /// </summary>
        public MicroGlossScaleSettings(MicroGlossSettings parent, NumberRange.NumberRangeId id, Common.DeviceScaleParameter scaleParameter,
            bool canSetMinFailed = true, bool canSetMinWarning = true, bool canSetMaxWarning = true, bool canSetMaxFailed = true,
            float? minValueAllowed = 0, float? maxValueAllowed = null, bool canSetTarget = true)
            : base(parent.Root, parent, id)
        {
            this.canSetMinFailed = canSetMinFailed;
            this.canSetMinWarning = canSetMinWarning;
            this.canSetMaxWarning = canSetMaxWarning;
            this.canSetMaxFailed = canSetMaxFailed;
            this.minValueAllowed = minValueAllowed;
            this.maxValueAllowed = maxValueAllowed;

            this.DeviceScaleParameter = scaleParameter;

            // The group constructor calls back into GetDefaultTolerance on this scale while the
            // scale is still being constructed; the fields above are already set at that point.
            var horizontalGroup = new MicroGlossScaleGroupSettings(this, ToleranceGroup.Horizontal, ((MicroGlossSettings)Parent).WithTolerances,  canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed, minValueAllowed, maxValueAllowed);
            this.Add(horizontalGroup);
            // Subscribing lets this scale relay the group's limit changes through its own
            // ToleranceChanged.
            horizontalGroup.ToleranceChanged += HandleToleranceChanged;

            var verticalGroup = new MicroGlossScaleGroupSettings(this, ToleranceGroup.Vertical, parent.WithTolerances, canSetMinFailed, canSetMinWarning, canSetMaxWarning, canSetMaxFailed, minValueAllowed, maxValueAllowed, canSetTarget);
            this.Add(verticalGroup);
            verticalGroup.ToleranceChanged += HandleToleranceChanged;
        }

        /// <summary>
        /// Raised with the changed group, not this scale, as sender.
        /// </summary>
        public event EventHandler ToleranceChanged;

        public Common.DeviceScaleParameter DeviceScaleParameter { get; }

        /// <summary>
        /// Filters the children to the group type; children of any other type are left out.
        /// </summary>
        public IEnumerable<MicroGlossScaleGroupSettings> ToleranceGroups => this.Children.OfType<MicroGlossScaleGroupSettings>();


        /// <summary>
        /// Horizontal and vertical groups, matched by Guid, get the same relative, asymmetric
        /// tolerance, and the id argument is not used for them. A Data request gets NaN for all
        /// four limits and any other type gets 0; for example, GetDefaultTolerance(1, Horizontal,
        /// Data) returns MinFailed = NaN, while a non-Data type returns MinFailed = 0.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, DefaultToleranceType type)
        {
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
            {
                return new ScaleTolerance
                {
                    Mode = ScaleToleranceMode.Relative,
                    IsSymmetric = false,
                    MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0f,
                    MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0f,
                    MaxWarning = type == DefaultToleranceType.Data ? float.NaN : 0f,
                    MaxFailed = type == DefaultToleranceType.Data ? float.NaN : 0f
                };
            }

            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
            {
                return new ScaleTolerance
                {
                    Mode = ScaleToleranceMode.Relative,
                    IsSymmetric = false,
                    MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0f,
                    MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0f,
                    MaxWarning = type == DefaultToleranceType.Data ? float.NaN : 0f,
                    MaxFailed = type == DefaultToleranceType.Data ? float.NaN : 0f
                };
            }

            // Any other group falls back to the inherited defaults.
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }



        /// <summary>
        /// The constructor subscribes this handler only to its own two groups, so the cast holds.
        /// </summary>
        private void HandleToleranceChanged(object sender, EventArgs e)
        {
            OnToleranceChanged((MicroGlossScaleGroupSettings)sender);
        }

        /// <summary>
        /// Passes the group as sender so subscribers can tell a horizontal change from a vertical
        /// one.
        /// </summary>
        protected virtual void OnToleranceChanged(MicroGlossScaleGroupSettings scaleGroupSettings)
        {
            ToleranceChanged?.Invoke(scaleGroupSettings, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gloss 20 scale: every tolerance field is settable and the lower bound is 0. The upper bound
    /// is the second item of the reflectivity 20 conversion factor times 100; for example, a factor
    /// of 2 gives 200.
    /// </summary>
    public class MicroGlossScaleGloss20Settings : MicroGlossScaleSettings
    {
        public MicroGlossScaleGloss20Settings(MicroGlossSettings parent)
            : base(parent, NumberRange.Id_MicroGlossGloss20, Common.PhysicalDeviceDictionary.MicroGlossGloss20,
                  true, true, true, true, 0, BYKmacMath.Instance.GetMicroGlossUnitConversionFactor(NumberRange.Id_MicroGlossReflectivity20.Id).Item2 * 100f, true)
        {
        }

        /// <summary>
        /// Relevant only when gloss is shown in GlossUnitEnum.Gu; the thickness unit is ignored.
        /// </summary>
        public override bool IsRelevantFor(UserTypeValue glossUnit, UserTypeValue thicknessUnit)
        {
            return glossUnit == GlossUnitEnum.Gu;
        }
    }
    /// <summary>
    /// Same as the gloss 20 scale, but keyed to the 45 identifiers and the reflectivity 45
    /// conversion factor.
    /// </summary>
    public class MicroGlossScaleGloss45Settings : MicroGlossScaleSettings
    {
        public MicroGlossScaleGloss45Settings(MicroGlossSettings parent)
            : base(parent, NumberRange.Id_MicroGlossGloss45, Common.PhysicalDeviceDictionary.MicroGlossGloss45,
                  true, true, true, true, 0, BYKmacMath.Instance.GetMicroGlossUnitConversionFactor(NumberRange.Id_MicroGlossReflectivity45.Id).Item2 * 100f, true)
        {
        }

        /// <summary>
        /// Same rule as the gloss 20 scale: only the gloss unit decides.
        /// </summary>
        public override bool IsRelevantFor(UserTypeValue glossUnit, UserTypeValue thicknessUnit)
        {
            return glossUnit == GlossUnitEnum.Gu;
        }
    }
}
