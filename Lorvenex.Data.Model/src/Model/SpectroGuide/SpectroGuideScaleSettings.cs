/*
 * Defines the settings of one SpectroGuide scale, identified by a SpectroGuideIndex, plus small
 * subclasses that each fix the index. The constructor looks up six device parameters (three
 * angles, each plain and with the delta flag), builds a horizontal and a vertical tolerance group
 * when the parent asks for tolerances, and adds a PassFail flag. Activate applies defaults to
 * chosen angles across the data collections. Deactivate clears one tolerance and deactivates the
 * scale once no tolerance in any group has a current value. Both then refresh the parent and
 * notify Root. Tinting-strength subclasses add adjust settings and fixed default limits, and the
 * TS scale adds a wavelength choice.
 */
using Lorvenex.Data.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideScaleSettings : ToleranceScaleSettingsFascadeWithAbsoluteDeltaSwitch, ISolidColorScaleSettings
    {
        private SpectroGuideSettings spectroGuideSettings;

        public SpectroGuideIndex Index { get; }

        public event EventHandler ToleranceChanged;

        /// <summary>
        /// Steps run in this order: base setup, device lookups, groups, then PassFail.
        /// CreateTolerances is virtual and called here, so overrides run before derived constructor
        /// bodies and cannot use properties those bodies assign, such as Adjust or Wavelength.
        /// </summary>
        public SpectroGuideScaleSettings(SpectroGuideSettings parent, NumberRange.NumberRangeId id, SpectroGuideIndex index, bool canAddDeltaOrAbsolute)
            : base(parent.Root, parent, id, canAddDeltaOrAbsolute)
        {
            Index = index;
            spectroGuideSettings = parent;

            // The last argument picks the plain parameter (false) or its DeltaS variant (true);
            // HasScaleId allows the DeltaS ones to be null.
            DeviceParameterD8Spin = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetIndex(index, ScaleAngle.D8Spin, false);
            DeviceParameterd8Spex = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetIndex(index, ScaleAngle.D8Spex, false);
            DeviceParameter45To0 = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetIndex(index, ScaleAngle.Dir45To0, false);
            DeviceParameterD8SpinDeltaS = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetIndex(index, ScaleAngle.D8Spin, true);
            DeviceParameterd8SpexDeltaS = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetIndex(index, ScaleAngle.D8Spex, true);
            DeviceParameter45To0DeltaS = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetIndex(index, ScaleAngle.Dir45To0, true);

            // Without tolerances there are no groups. ToleranceGroups is then empty, GetTolerance
            // returns null and IsAngleActive is false for every angle.
            if (parent.WithTolerances)
            {
                CreateTolerances();
            }

            // PassFail defaults to true and is added after the groups.
            PassFail = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ScalePassFail), true));
        }

        public InheritancePropertyBool PassFail { get; }

        public DeviceScaleParameter DeviceParameterD8Spin { get; }

        public DeviceScaleParameter DeviceParameterd8Spex { get; }

        public DeviceScaleParameter DeviceParameter45To0 { get; }

        public DeviceScaleParameter DeviceParameterD8SpinDeltaS { get; }

        public DeviceScaleParameter DeviceParameterd8SpexDeltaS { get; }

        public DeviceScaleParameter DeviceParameter45To0DeltaS { get; }

        /// <summary>
        /// This is a filter over Children, evaluated again on each enumeration, so it reflects
        /// groups added later.
        /// </summary>
        public IEnumerable<SpectroGuideScaleGroupSettings> ToleranceGroups => Children.OfType<SpectroGuideScaleGroupSettings>();

        /// <summary>
        /// The base runs first; PassFail is then written back through its setter, following the
        /// same pattern as the group settings.
        /// </summary>
        protected override void BeginEdit(bool value)
        {
            base.BeginEdit(value);
            PassFail.Value = PassFail.Value;
        }

        /// <summary>
        /// Notification for PassFail comes after the base has finished ending the edit.
        /// </summary>
        protected override void EndEdit(bool value)
        {
            base.EndEdit(value);
            RaisePropertyChanged(nameof(PassFail));
        }

        /// <summary>
        /// The horizontal group is added before the vertical one. Each is subscribed after Add, so
        /// both changes reach HandleToleranceChanged.
        /// </summary>
        protected virtual void CreateTolerances()
        {
            SpectroGuideScaleGroupSettings horizontal = new SpectroGuideScaleGroupSettings(this, ToleranceGroup.Horizontal);
            Add(horizontal);
            horizontal.ToleranceChanged += HandleToleranceChanged;

            SpectroGuideScaleGroupSettings vertical = new SpectroGuideScaleGroupSettings(this, ToleranceGroup.Vertical);
            Add(vertical);
            vertical.ToleranceChanged += HandleToleranceChanged;
        }

        protected void HandleToleranceChanged(object sender, EventArgs e)
        {
            // The sender is cast directly, so an event from any other type would throw
            // InvalidCastException.
            OnToleranceChanged((SpectroGuideScaleGroupSettings)sender);
        }

        protected virtual void OnToleranceChanged(SpectroGuideScaleGroupSettings scaleGroupSettings)
        {
            // The group, not this scale, is passed as sender, so subscribers can tell which group
            // changed.
            ToleranceChanged?.Invoke(scaleGroupSettings, EventArgs.Empty);
        }

        /// <summary>
        /// An inactive scale reports false for every angle. Otherwise an angle is active when at
        /// least one group has a current value for it; for example, a current D8Spin in the
        /// horizontal group alone is enough. Unknown angles give false here, while
        /// GetDeviceParameter throws for them.
        /// </summary>
        public bool IsAngleActive(ScaleAngle angle)
        {
            if (!IsActive)
            {
                return false;
            }

            switch(angle)
            {
                case ScaleAngle.Dir45To0:
                    return Children.OfType<SpectroGuideScaleGroupSettings>().FirstOrDefault(g => g.Dir45To0.HasCurrentValue) != null;
                case ScaleAngle.D8Spin:
                    return Children.OfType<SpectroGuideScaleGroupSettings>().FirstOrDefault(g => g.D8Spin.HasCurrentValue) != null;
                case ScaleAngle.D8Spex:
                    return Children.OfType<SpectroGuideScaleGroupSettings>().FirstOrDefault(g => g.D8Spex.HasCurrentValue) != null;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Only the plain parameters are returned; the DeltaS variants are reachable only through
        /// their own properties and HasScaleId.
        /// </summary>
        public DeviceScaleParameter GetDeviceParameter(ScaleAngle angle)
        {
            switch (angle)
            {
                case ScaleAngle.Dir45To0: return DeviceParameter45To0;
                case ScaleAngle.D8Spin: return DeviceParameterD8Spin;
                case ScaleAngle.D8Spex: return DeviceParameterd8Spex;
                default:
                    throw new ArgumentOutOfRangeException(nameof(angle));
            }
        }


        /// <summary>
        /// The plain parameters are dereferenced directly. The DeltaS ones use ?., so a missing one
        /// compares as null and never matches an int id.
        /// </summary>
        public bool HasScaleId(int id)
        {
            return (DeviceParameterD8Spin.Id == id) ||
                (DeviceParameterd8Spex.Id == id) ||
                (DeviceParameter45To0.Id == id) ||
                (DeviceParameterD8SpinDeltaS?.Id == id) ||
                (DeviceParameterd8SpexDeltaS?.Id == id) ||
                (DeviceParameter45To0DeltaS?.Id == id);
        }

        /// <summary>
        /// First activates the scale. Then, for each group and for each collection from
        /// Root.GetDescendantsWithCurrent, it applies defaults to each requested angle. With all
        /// three flags false, the scale is only activated, refreshed and notified.
        /// </summary>
        public void Activate(bool d8Spin, bool d8Spex, bool dir45To0)
        {
            ActivateInternal();
            foreach (SpectroGuideScaleGroupSettings scaleGroupSettings in Children.OfType<SpectroGuideScaleGroupSettings>())
            {
                foreach (DataValueCollectionBase<DataValueBase> collection in Root.GetDescendantsWithCurrent())
                {
                    // Defaults go into the root collection, and into any other collection only
                    // where PropertyCollection.GetCurrentCollection returns a collection for it.
                    if ((collection == Root.GetRootCollection()) || (PropertyCollection.GetCurrentCollection(false, collection) != null))
                    {
                        if (d8Spin)
                        {
                            scaleGroupSettings.D8Spin.MakeDefault(scaleGroupSettings, collection);
                        }

                        if (d8Spex)
                        {
                            scaleGroupSettings.D8Spex.MakeDefault(scaleGroupSettings, collection);
                        }

                        if (dir45To0)
                        {
                            scaleGroupSettings.Dir45To0.MakeDefault(scaleGroupSettings, collection);
                        }
                    }
                }
            }

            (Parent as ToleranceSettingsFascade)?.RefreshScaleSettingCollections();
            // This runs after the parent refresh. The refresh is skipped when the parent is not a
            // ToleranceSettingsFascade, but this notification always runs.
            Root.OnCollectionChanged(this, PropertyCollection);
        }

        /// <summary>
        /// A null identifier returns at once, with no refresh and no notification. Otherwise
        /// tolerances are matched by Identifier.Id; each group clears at most its first match, and
        /// groups without one are skipped.
        /// </summary>
        public void Deactivate(PropertyIdentifier identifier)
        {
            if (identifier == null)
            {
                return;
            }

            foreach (var group in Children.OfType<SpectroGuideScaleGroupSettings>())
            {
                var tolerance = group.Properties.OfType<InheritancePropertyScaleTolerance>().FirstOrDefault(t => t.Identifier.Id == identifier.Id);
                tolerance?.ClearCurrent();
            }

            // The scale stays active while any tolerance in any group still has a current value.
            // For example, clearing D8Spin while the vertical Dir45To0 is current keeps it active.
            // With no groups at all, the scale is always deactivated.
            if (!Children.OfType<SpectroGuideScaleGroupSettings>().SelectMany(i => i.Properties.OfType<InheritancePropertyScaleTolerance>(), (i, t) => new { i, t }).Where(a => a.t.HasCurrentValue).Select(a => a.t).Any())
            {
                DeactivateInternal();
            }

            (Parent as ToleranceSettingsFascade)?.RefreshScaleSettingCollections();
            Root.OnCollectionChanged(this, PropertyCollection);
        }

        /// <summary>
        /// id and group are ignored. The result is always absolute and not symmetric, with NaN
        /// limits for the Data type and 0 for any other type. New groups ask for Data, so their
        /// limits start as NaN.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
        {
            return new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = false,
                MaxFailed = type == DefaultToleranceType.Data ? Single.NaN : 0,
                MaxWarning = type == DefaultToleranceType.Data ? Single.NaN : 0,
                MinFailed = type == DefaultToleranceType.Data ? Single.NaN : 0,
                MinWarning = type == DefaultToleranceType.Data ? Single.NaN : 0,
            };
        }

        /// <summary>
        /// Groups are matched with Object.Equals. Null is returned when no group matches, for
        /// example when no tolerances were created, and in that case an unknown angle does not
        /// throw.
        /// </summary>
        public InheritancePropertyScaleTolerance GetTolerance(ToleranceGroup toleranceGroup, ScaleAngle scaleAngle)
        {
            return ToleranceGroups.FirstOrDefault(t => Object.Equals(t.ToleranceGroup, toleranceGroup))?.GetTolerance(scaleAngle);
        }
    }

    /// <summary>
    /// Each subclass only fixes the number-range id, the index and canAddDeltaOrAbsolute. GS, SSR,
    /// dM, MI_Ill_Obs, Opacity and the tinting-strength scales pass false; the others pass true.
    /// </summary>
    public class SpectroGuideScaleWIE313_73Settings : SpectroGuideScaleSettings
    {
        public SpectroGuideScaleWIE313_73Settings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleWIE313_73, SpectroGuideIndex.WIE313_73, true)
        {
        }
    }

    public class SpectroGuideScaleWICIE_E313Settings : SpectroGuideScaleSettings
    {
        public SpectroGuideScaleWICIE_E313Settings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleWICIE_E313, SpectroGuideIndex.WICIE_E313, true)
        {
        }
    }

    public class SpectroGuideScaleYIE313_73Settings : SpectroGuideScaleSettings
    {
        public SpectroGuideScaleYIE313_73Settings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleYIE313_73, SpectroGuideIndex.YIE313_73, true)
        {
        }
    }

    public class SpectroGuideScaleWIBergerSettings : SpectroGuideScaleSettings
    {
        public SpectroGuideScaleWIBergerSettings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleWIBerger, SpectroGuideIndex.WIBerger, true)
        {
        }
    }

    public class SpectroGuideScaleYICIEE313Settings : SpectroGuideScaleSettings
    {
        public SpectroGuideScaleYICIEE313Settings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleYICIEE313, SpectroGuideIndex.YICIE_E313, true)
        {
        }
    }

    public class SpectroGuideScaleYID1925Settings : SpectroGuideScaleSettings
    {
        public SpectroGuideScaleYID1925Settings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleYID1925, SpectroGuideIndex.YID1925, true)
        {
        }
    }

    public class SpectroGuideScaleGSSettings : SpectroGuideScaleSettings
    {
        public SpectroGuideScaleGSSettings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleGS, SpectroGuideIndex.GS, false)
        {
        }
    }

    public class SpectroGuideScaleSsrSettings : SpectroGuideScaleSettings
    {
        public SpectroGuideScaleSsrSettings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleSSR, SpectroGuideIndex.SSR, false)
        {
        }
    }

    public class SpectroGuideScaleMySettings : SpectroGuideScaleSettings
    {
        public SpectroGuideScaleMySettings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleMy, SpectroGuideIndex.My, true)
        {
        }
    }

    public class SpectroGuideScaleMcSettings : SpectroGuideScaleSettings
    {
        public SpectroGuideScaleMcSettings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleMc, SpectroGuideIndex.Mc, true)
        {
        }
    }

    public class SpectroGuideScaleDMSettings : SpectroGuideScaleSettings
    {
        public SpectroGuideScaleDMSettings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleDM, SpectroGuideIndex.dM, false)
        {
        }
    }

    public class SpectroGuideScaleMIIllObsSettings : SpectroGuideScaleSettings
    {
        public SpectroGuideScaleMIIllObsSettings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleMIIllObs, SpectroGuideIndex.MI_Ill_Obs, false)
        {
        }
    }

    public class SpectroGuideScaleOpacitySettings : SpectroGuideScaleSettings
    {
        public SpectroGuideScaleOpacitySettings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleOpacity, SpectroGuideIndex.Opacity, false)
        {
        }
    }

    public class SpectroGuideTintingStrengthScaleSettings : SpectroGuideScaleSettings
    {
        /// <summary>
        /// The index comes from the subclass, and canAddDeltaOrAbsolute is always false for
        /// tinting-strength scales.
        /// </summary>
        public SpectroGuideTintingStrengthScaleSettings(SpectroGuideSettings parent, NumberRange.NumberRangeId id, SpectroGuideIndex index) : base(parent, id, index, false)
        {
            // These are added after the base constructor has already built the groups and
            // PassFail. Adjust defaults to false and AdjustToPercent to 1.0f.
            Adjust = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_LorvenexMacTintingStrengthAdjust), false));
            AdjustToPercent = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_LorvenexMacTintingStrengthAdjustValue), 1.0f));
        }

        public InheritancePropertyBool Adjust { get; }

        public InheritancePropertyFloat AdjustToPercent { get; }

        /// <summary>
        /// The base runs first, so PassFail is written back before Adjust and AdjustToPercent.
        /// </summary>
        protected override void BeginEdit(bool value)
        {
            base.BeginEdit(value);
            Adjust.Value = Adjust.Value;
            AdjustToPercent.Value = AdjustToPercent.Value;
        }

        protected override void EndEdit(bool value)
        {
            base.EndEdit(value);
            RaisePropertyChanged(nameof(Adjust));
            RaisePropertyChanged(nameof(AdjustToPercent));
        }

        /// <summary>
        /// Builds the same horizontal-then-vertical pair as the base, with the same handler.
        /// </summary>
        protected override void CreateTolerances()
        {
            SpectroGuideScaleGroupSettings horizontal = new SpectroGuideScaleGroupSettings(this, ToleranceGroup.Horizontal);
            Add(horizontal);
            horizontal.ToleranceChanged += HandleToleranceChanged;

            SpectroGuideScaleGroupSettings vertical = new SpectroGuideScaleGroupSettings(this, ToleranceGroup.Vertical);
            Add(vertical);
            vertical.ToleranceChanged += HandleToleranceChanged;
        }

        /// <summary>
        /// This ignores id, group and type, so Data defaults here are fixed numbers rather than
        /// NaN. The warning band of 98 to 102 lies inside the failing band of 97 to 103.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
        {
            return new ScaleTolerance
            {
                Mode = ScaleToleranceMode.Absolute,
                IsSymmetric = false,
                MaxFailed = 103,
                MaxWarning = 102,
                MinFailed = 97,
                MinWarning = 98,
            };
        }
    }

    /// <summary>
    /// These two subclasses only supply their number-range id and index to the tinting-strength
    /// base.
    /// </summary>
    public class SpectroGuideScaleAPPTSSettings : SpectroGuideTintingStrengthScaleSettings
    {
        public SpectroGuideScaleAPPTSSettings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleAPPTS, SpectroGuideIndex.APPTS)
        {
        }
    }

    public class SpectroGuideScaleTSMaxSettings : SpectroGuideTintingStrengthScaleSettings
    {
        public SpectroGuideScaleTSMaxSettings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleTSMax, SpectroGuideIndex.TSMax)
        {
        }
    }

    public class SpectroGuideScaleTSSettings : SpectroGuideTintingStrengthScaleSettings
    {
        public SpectroGuideScaleTSSettings(SpectroGuideSettings parent) : base(parent, NumberRange.Id_SpectroGuideScaleTS, SpectroGuideIndex.TS)
        {
            // The default of 400 equals the first entry of AvailableWavelengths.
            Wavelength = AddProp(new InheritancePropertyInt32(PropertyCollection, new PropertyIdentifier(NumberRange.Id_LorvenexMacTintingStrengthWavelength), 400));

            var w = new List<int>();
            // Steps from 400 to 700 inclusive by 10, giving 31 values: 400, 410 and so on up to
            // 700.
            for(int i = 400; i <= 700; i += 10)
            {
                w.Add(i);
            }
            // Exposed as a read-only wrapper, so callers cannot change the list.
            AvailableWavelengths = w.AsReadOnly();
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<int> AvailableWavelengths { get; }

        public InheritancePropertyInt32 Wavelength { get; }

        /// <summary>
        /// Wavelength is written back after the base has handled PassFail, Adjust and
        /// AdjustToPercent.
        /// </summary>
        protected override void BeginEdit(bool value)
        {
            base.BeginEdit(value);
            Wavelength.Value = Wavelength.Value;
        }

        /// <summary>
        /// Wavelength is notified last, after the base notifications.
        /// </summary>
        protected override void EndEdit(bool value)
        {
            base.EndEdit(value);
            RaisePropertyChanged(nameof(Wavelength));
        }

        /// <summary>
        /// Builds the same two groups, in the same order and with the same handler, as the
        /// tinting-strength base.
        /// </summary>
        protected override void CreateTolerances()
        {
            SpectroGuideScaleGroupSettings horizontal = new SpectroGuideScaleGroupSettings(this, ToleranceGroup.Horizontal);
            Add(horizontal);
            horizontal.ToleranceChanged += HandleToleranceChanged;

            SpectroGuideScaleGroupSettings vertical = new SpectroGuideScaleGroupSettings(this, ToleranceGroup.Vertical);
            Add(vertical);
            vertical.ToleranceChanged += HandleToleranceChanged;
        }
    }
}
