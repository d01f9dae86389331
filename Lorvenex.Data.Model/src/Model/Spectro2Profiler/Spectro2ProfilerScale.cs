/*
 * Models the tolerance settings of Spectro2Profiler scales. Each scale holds a PassFail flag and
 * two device parameters looked up from its SpectroGuideIndex. When the parent settings have
 * WithTolerances set, each scale also holds a Horizontal and a Vertical tolerance group. Each
 * group owns one scale tolerance and raises ToleranceChanged when a min or max bound changes. The
 * scale re-raises that event with the group as sender. The many subclasses fix the id, index and
 * delta/absolute flag. The tinting-strength branch adds adjust properties and fixed percent
 * defaults, and the TS scale adds a wavelength picked from 400 to 700.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

using Lorvenex.Data;
using Lorvenex.Data.Common;
using Lorvenex.Data.Model;

using Lorvenex.Properties;

using Microsoft.Extensions.Logging;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    /// <summary>
    /// One tolerance group of a Spectro2Profiler scale. It owns a single tolerance property and
    /// turns changes to its four bounds into its own ToleranceChanged event.
    /// </summary>
    public class Spectro2ProfilerScaleGroupSettings : ToleranceScaleGroupSettingsFascade
    {
        public InheritancePropertyScaleTolerance Tolerance { get; }

        public event EventHandler ToleranceChanged;

        public Spectro2ProfilerScaleGroupSettings(Spectro2ProfilerScaleSettings parent, ToleranceGroup toleranceGroup)
            : base(parent, toleranceGroup)
        {
            // Every group of every scale of this kind uses the same Dir45To0 identifier. Its
            // defaults come from the parent's GetDefaultTolerance for the Data type: NaN bounds on
            // the base scale, and 97/98/102/103 on tinting-strength scales. The five flags are
            // passed through as they stand.
            this.Tolerance = this.AddProp(new InheritancePropertyScaleTolerance(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_SpectroGuideScaleGroupDir45To0), parent.GetDefaultTolerance(NumberRange.Id_SpectroGuideScaleGroupDir45To0.Id, toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType.Data), true, true, true, true, false));
            this.Caption = Lorvenex.Properties.Resources.All;
        }

        /// <summary>
        /// Each tolerance that has a value gets each component reassigned to itself, in the order
        /// shown. Tolerances without a value are skipped entirely.
        /// </summary>
        internal override void BeginEdit()
        {
            foreach (var p in this.Properties.OfType<InheritancePropertyScaleTolerance>())
            {
                if (!p.HasValue)
                    continue;

                p.Target = p.Target;
                p.MaxFailed = p.MaxFailed;
                p.MaxWarning = p.MaxWarning;
                // Symmetry goes through SetIsSymmetric rather than a setter, and it is placed
                // between the Max bounds and the Min bounds.
                p.SetIsSymmetric(p.IsSymmetric);
                p.MinFailed = p.MinFailed;
                p.MinWarning = p.MinWarning;
                p.Mode = p.Mode;
            }
        }

        /// <summary>
        /// This raises a change notification on every tolerance, including those BeginEdit skipped
        /// because they had no value.
        /// </summary>
        internal override void EndEdit()
        {
            foreach (var p in this.Properties.OfType<InheritancePropertyScaleTolerance>())
            {
                p.RaisePropertyChanged();
            }
        }

        internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
        {
            base.OnInheritancePropertyChanged(property, propertyName);

            // Only the four bound names lead to ToleranceChanged. Changes to Target, Mode or
            // symmetry reach only the base handler.
            if (propertyName == nameof(InheritancePropertyScaleTolerance.MaxFailed) ||
                propertyName == nameof(InheritancePropertyScaleTolerance.MinFailed) ||
                propertyName == nameof(InheritancePropertyScaleTolerance.MaxWarning) ||
                propertyName == nameof(InheritancePropertyScaleTolerance.MinWarning))
            {
                this.OnToleranceChanged();
            }
        }

        protected virtual void OnToleranceChanged()
        {
            this.ToleranceChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The base scale settings class. Its constructor wires up the device parameters and, depending
    /// on the parent, the tolerance groups. The subclasses further down only vary its arguments or
    /// add extra properties.
    /// </summary>
    public class Spectro2ProfilerScaleSettings : ToleranceScaleSettingsFascadeWithAbsoluteDeltaSwitch, ISolidColorScaleSettings
    {
        public SpectroGuideIndex Index { get; }

        public InheritancePropertyScaleTolerance GetTolerance(ToleranceGroup toleranceGroup, ScaleAngle scaleAngle)
        {
            // Only the Measurment angle carries tolerances, so any other angle yields null. Null
            // is also returned when no child group matches, for example when WithTolerances was
            // false and no groups were created.
            if (scaleAngle != ScaleAngle.Measurment)
                return null;

            return this.ToleranceGroups.FirstOrDefault(t => object.Equals(t.ToleranceGroup, toleranceGroup))?.Tolerance;
        }

        public event EventHandler ToleranceChanged;

        public Spectro2ProfilerScaleSettings(Spectro2ProfilerSettings parent, NumberRange.NumberRangeId id, SpectroGuideIndex index, bool canAddDeltaOrAbsolute) :
            base(parent.Root, parent, id, canAddDeltaOrAbsolute)
        {
            this.Index = index;

            // Both lookups use the same index and the Measurment angle and differ only in the last
            // flag. The result with that flag set to true is kept as DeviceParameterDeltaS.
            this.DeviceParameter = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetIndex(index, ScaleAngle.Measurment, false);
            this.DeviceParameterDeltaS = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetIndex(index, ScaleAngle.Measurment, true);

            this.Spectro2ProfilerSettings = parent;
            // CreateTolerances is virtual and runs here, inside the base constructor. Subclass
            // overrides therefore execute before the subclass constructor bodies that add Adjust,
            // AdjustToPercent or Wavelength.
            if (parent.WithTolerances)
                this.CreateTolerances();

            // PassFail defaults to true. It is added after the groups, so its property comes after
            // theirs.
            this.PassFail = this.AddProp(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ScalePassFail), true));
        }

        public InheritancePropertyBool PassFail { get; }

        public DeviceScaleParameter DeviceParameter { get; }

        public DeviceScaleParameter DeviceParameterDeltaS { get; }

        /// <summary>
        /// This is evaluated from Children on every access, so it reflects groups added or removed
        /// after construction.
        /// </summary>
        public IEnumerable<Spectro2ProfilerScaleGroupSettings> ToleranceGroups => this.Children.OfType<Spectro2ProfilerScaleGroupSettings>();

        private Spectro2ProfilerSettings Spectro2ProfilerSettings;

        protected override void BeginEdit(bool value)
        {
            base.BeginEdit(value);

            // PassFail takes part in the same self-assignment step as the group tolerances.
            this.PassFail.Value = this.PassFail.Value;
        }

        protected override void EndEdit(bool value)
        {
            base.EndEdit(value);

            this.RaisePropertyChanged(nameof(this.PassFail));
        }

        /// <summary>
        /// Creates the Horizontal group and then the Vertical group. Each is subscribed so that its
        /// bound changes surface as this scale's ToleranceChanged.
        /// </summary>
        protected virtual void CreateTolerances()
        {
            var g1 = new Spectro2ProfilerScaleGroupSettings(this, ToleranceGroup.Horizontal);
            this.Add(g1);
            g1.ToleranceChanged += this.HandleToleranceChanged;

            var g2 = new Spectro2ProfilerScaleGroupSettings(this, ToleranceGroup.Vertical);
            this.Add(g2);
            g2.ToleranceChanged += this.HandleToleranceChanged;
        }

        protected void HandleToleranceChanged(object sender, EventArgs e)
        {
            // The cast relies on the sender being a Spectro2ProfilerScaleGroupSettings. Only such
            // groups subscribe to this handler in the code here.
            this.OnToleranceChanged((Spectro2ProfilerScaleGroupSettings)sender);
        }

        protected virtual void OnToleranceChanged(Spectro2ProfilerScaleGroupSettings scaleGroupSettings)
        {
            // The group, not this scale, is the sender, so listeners can tell whether the
            // Horizontal or Vertical group changed.
            this.ToleranceChanged?.Invoke(scaleGroupSettings, EventArgs.Empty);
        }

        public void Deactivate(PropertyIdentifier identifier)
        {
            // A null identifier returns immediately. In that case nothing is cleared and neither
            // the parent nor the root is notified.
            if (identifier == null)
                return;

            foreach (var item in this.Children.OfType<Spectro2ProfilerScaleGroupSettings>())
            {
                // Clears the tolerance whose Id matches in each group. The null-conditional skips
                // groups that hold no such tolerance.
                item.Properties.OfType<InheritancePropertyScaleTolerance>().FirstOrDefault(t => t.Identifier.Id == identifier.Id)?.ClearCurrent();
            }

            // Flattens the tolerances of all groups and checks whether any still has a current
            // value. For example, if Horizontal is cleared but Vertical still has one, Any is true
            // and the scale stays active. The scale is deactivated only when none remain.
            if (!this.Children.OfType<Spectro2ProfilerScaleGroupSettings>().Select(i => i.Properties.OfType<InheritancePropertyScaleTolerance>()).SelectMany(i => i, (i, t) => new { i, t }).Where(a => a.t.HasCurrentValue).Select(a => a.t).Any())
            {
                this.DeactivateInternal();
            }
            var p = this.Parent;
            // The refresh runs only when the parent is a ToleranceSettingsFascade. The root
            // notification below runs in either case.
            if (p is ToleranceSettingsFascade)
                ((ToleranceSettingsFascade)((object)p)).RefreshScaleSettingCollections();

            this.Root.OnCollectionChanged(this, this.PropertyCollection);
        }

        /// <summary>
        /// Returns Percent mode, asymmetric, with no Target set. All four bounds are NaN for the
        /// Data type and 0 for any other type.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
        {
            return new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.Percent,
                IsSymmetric = false,
                MaxFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
                MaxWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
                MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0,
                MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0,
            };
        }
    }

    /// <summary>
    /// Tinting-strength scales pass false for canAddDeltaOrAbsolute. They add Adjust, which
    /// defaults to false, and AdjustToPercent, which defaults to 1.
    /// </summary>
    public class Spectro2ProfilerTintingStrengthScaleSettings : Spectro2ProfilerScaleSettings
    {
        public Spectro2ProfilerTintingStrengthScaleSettings(Spectro2ProfilerSettings parent, NumberRange.NumberRangeId id, SpectroGuideIndex index)
            : base(parent, id, index, false)
        {
            this.Adjust = this.AddProp(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_LorvenexMacTintingStrengthAdjust), false));
            this.AdjustToPercent = this.AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_LorvenexMacTintingStrengthAdjustValue), 1));
        }

        public InheritancePropertyBool Adjust { get; }
        public InheritancePropertyFloat AdjustToPercent { get; }

        protected override void BeginEdit(bool value)
        {
            base.BeginEdit(value);

            // Both adjust properties join the base edit step after PassFail.
            this.Adjust.Value = this.Adjust.Value;
            this.AdjustToPercent.Value = this.AdjustToPercent.Value;
        }

        protected override void EndEdit(bool value)
        {
            base.EndEdit(value);

            this.RaisePropertyChanged(nameof(this.Adjust));
            this.RaisePropertyChanged(nameof(this.AdjustToPercent));
        }

        /// <summary>
        /// Builds the same Horizontal and Vertical groups as the base. Their tolerance defaults
        /// come from this class's GetDefaultTolerance.
        /// </summary>
        protected override void CreateTolerances()
        {
            var g1 = new Spectro2ProfilerScaleGroupSettings(this, ToleranceGroup.Horizontal);
            this.Add(g1);
            g1.ToleranceChanged += this.HandleToleranceChanged;

            var g2 = new Spectro2ProfilerScaleGroupSettings(this, ToleranceGroup.Vertical);
            this.Add(g2);
            g2.ToleranceChanged += this.HandleToleranceChanged;
        }

        /// <summary>
        /// The same bounds apply for every id, group and type. Min failed is 97, min warning 98,
        /// max warning 102 and max failed 103. Unlike the base, Data defaults here are numbers
        /// rather than NaN.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group, DefaultToleranceType type)
        {
            return new ScaleTolerance()
            {
                Mode = ScaleToleranceMode.Percent,
                IsSymmetric = false,
                MaxFailed = 103,
                MaxWarning = 102,
                MinFailed = 97,
                MinWarning = 98,
            };
        }
    }

    /// <summary>
    /// This and each plain subclass below only supply a fixed NumberRange id, a SpectroGuideIndex
    /// and the canAddDeltaOrAbsolute flag.
    /// </summary>
    public class Spectro2ProfilerScaleWie31373Settings : Spectro2ProfilerScaleSettings
    {
        public Spectro2ProfilerScaleWie31373Settings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleWIE313_73, SpectroGuideIndex.WIE313_73, true)
        {
        }
    }

    public class Spectro2ProfilerScaleWicieE313Settings : Spectro2ProfilerScaleSettings
    {
        public Spectro2ProfilerScaleWicieE313Settings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleWICIE_E313, SpectroGuideIndex.WICIE_E313, true)
        {
        }
    }
    public class Spectro2ProfilerScaleYie31373Settings : Spectro2ProfilerScaleSettings
    {
        public Spectro2ProfilerScaleYie31373Settings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleYIE313_73, SpectroGuideIndex.YIE313_73, true)
        {
        }
    }
    public class Spectro2ProfilerScaleWiBergerSettings : Spectro2ProfilerScaleSettings
    {
        public Spectro2ProfilerScaleWiBergerSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleWIBerger, SpectroGuideIndex.WIBerger, true)
        {
        }
    }
    public class Spectro2ProfilerScaleYiciee313Settings : Spectro2ProfilerScaleSettings
    {
        public Spectro2ProfilerScaleYiciee313Settings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleYICIEE313, SpectroGuideIndex.YICIE_E313, true)
        {
        }
    }
    public class Spectro2ProfilerScaleYid1925Settings : Spectro2ProfilerScaleSettings
    {
        public Spectro2ProfilerScaleYid1925Settings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleYID1925, SpectroGuideIndex.YID1925, true)
        {
        }
    }

    /// <summary>
    /// GS, SSR, DM, MIIllObs and Opacity pass false for canAddDeltaOrAbsolute. WIE313_73,
    /// WICIE_E313, YIE313_73, WIBerger, YICIE_E313, YID1925, My and Mc pass true.
    /// </summary>
    public class Spectro2ProfilerScaleGsSettings : Spectro2ProfilerScaleSettings
    {
        public Spectro2ProfilerScaleGsSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleGS, SpectroGuideIndex.GS, false)
        {
        }
    }
    public class Spectro2ProfilerScaleSsrSettings : Spectro2ProfilerScaleSettings
    {
        public Spectro2ProfilerScaleSsrSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleSSR, SpectroGuideIndex.SSR, false)
        {
        }
    }
    public class Spectro2ProfilerScaleMySettings : Spectro2ProfilerScaleSettings
    {
        public Spectro2ProfilerScaleMySettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleMy, SpectroGuideIndex.My, true)
        {
        }
    }
    public class Spectro2ProfilerScaleMcSettings : Spectro2ProfilerScaleSettings
    {
        public Spectro2ProfilerScaleMcSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleMc, SpectroGuideIndex.Mc, true)
        {
        }
    }
    public class Spectro2ProfilerScaleDmSettings : Spectro2ProfilerScaleSettings
    {
        public Spectro2ProfilerScaleDmSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleDM, SpectroGuideIndex.dM, false)
        {
        }
    }
    public class Spectro2ProfilerScaleMiIllObsSettings : Spectro2ProfilerScaleSettings
    {
        public Spectro2ProfilerScaleMiIllObsSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleMIIllObs, SpectroGuideIndex.MI_Ill_Obs, false)
        {
        }
    }
    public class Spectro2ProfilerScaleOpacitySettings : Spectro2ProfilerScaleSettings
    {
        public Spectro2ProfilerScaleOpacitySettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleOpacity, SpectroGuideIndex.Opacity, false)
        {
        }
    }
    /// <summary>
    /// APPTS and TSMax use the tinting-strength behaviour unchanged.
    /// </summary>
    public class Spectro2ProfilerScaleApptsSettings : Spectro2ProfilerTintingStrengthScaleSettings
    {
        public Spectro2ProfilerScaleApptsSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleAPPTS, SpectroGuideIndex.APPTS)
        {
        }
    }
    public class Spectro2ProfilerScaleTsMaxSettings : Spectro2ProfilerTintingStrengthScaleSettings
    {
        public Spectro2ProfilerScaleTsMaxSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleTSMax, SpectroGuideIndex.TSMax)
        {
        }
    }

    public class Spectro2ProfilerScaleTsSettings : Spectro2ProfilerTintingStrengthScaleSettings
    {
        public Spectro2ProfilerScaleTsSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideScaleTS, SpectroGuideIndex.TS)
        {
            // Wavelength defaults to 400, which is the first entry of AvailableWavelengths.
            this.Wavelength = this.AddProp(new InheritancePropertyInt32(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_LorvenexMacTintingStrengthWavelength), 400));
            var wavelengths = new List<int>();
            // Steps from 400 to 700 inclusive by 10: 400, 410, up to 700, giving 31 values.
            for (int l = 400; l <= 700; l += 10)
                wavelengths.Add(l);
            // The list is exposed read-only. Wavelength itself is not checked against it in this
            // class.
            this.AvailableWavelengths = wavelengths.AsReadOnly();
        }

        public ReadOnlyCollection<int> AvailableWavelengths { get; }
        public InheritancePropertyInt32 Wavelength { get; }

        protected override void BeginEdit(bool value)
        {
            base.BeginEdit(value);

            // Wavelength is reassigned after the base and tinting-strength properties.
            this.Wavelength.Value = this.Wavelength.Value;
        }

        protected override void EndEdit(bool value)
        {
            base.EndEdit(value);

            this.RaisePropertyChanged(nameof(this.Wavelength));
        }

        protected override void CreateTolerances()
        {
            var g1 = new Spectro2ProfilerScaleGroupSettings(this, ToleranceGroup.Horizontal);
            this.Add(g1);
            g1.ToleranceChanged += this.HandleToleranceChanged;

            var g2 = new Spectro2ProfilerScaleGroupSettings(this, ToleranceGroup.Vertical);
            this.Add(g2);
            g2.ToleranceChanged += this.HandleToleranceChanged;
        }
    }
}
