/*
 * Holds the inheritable settings of a SpectroGuide standard: measurement counts, fluorescence and
 * delta-E limits, statistic displays, up to three illuminant/observer slots, a tolerance method
 * with its matching delta-E settings object, and a fixed set of scale and gloss scale child
 * settings. The constructor registers each property with AddProp and each child with Add. It then
 * builds tolerance settings for the current tolerance method and subscribes SyncTolerances to each
 * scale's ToleranceChanged event. When one tolerance group of a scale changes, its limits are
 * copied to the other groups of the same scale, with a syncing flag blocking re-entry. A tolerance
 * method change runs in two steps: OnToleranceMethodeChanging detaches and clears the old
 * settings, then OnToleranceMethodeChanged builds the new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model.SpectroGuide
{
    // ReSharper disable InconsistentNaming

    public class SpectroGuideSettings : ToleranceSettingsFascade, ISolidColorSettings
    {
        /// <summary>
        /// Backing field of ToleranceSettings; it is null after OnToleranceMethodeChanging, and
        /// also after construction when the initial method value matches no settings class.
        /// </summary>
        private SpectroGuideDeltaEColorSettings toleranceSettings;

        /// <summary>
        /// withTolerances goes to the base and decides in GetAvailableScaleSettings whether the
        /// availability filter applies; with supportsValueSettings false, ValueSettings stays null
        /// and ISolidColorSettings.ValueSettings returns null too.
        /// </summary>
        public SpectroGuideSettings(
            StandardFascade root,
            InheritanceFascadeBase parent,
            InheritancePropertyCollection propertyCollection,
            bool withTolerances,
            bool supportsValueSettings = false)
            : base(root, parent, propertyCollection, withTolerances)
        {
            // Kept for OnGeometryChanged, which the Is45To0Standard setter calls whenever that
            // property is written.
            this.standardFascade = root;
            if (supportsValueSettings)
            {
                // ReSharper disable once VirtualMemberCallInConstructor
                ValueSettings = Add(new SpectroGuideValueSettingsFascade(root, propertyCollection, this));
            }

            // Defaults to dE* when nothing is inherited; the value read back on the next line,
            // inherited or not, picks the delta-E settings class.
            ToleranceMethode = AddProp(new InheritancePropertySpectroGuideToleranceMethode(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_StandardToleranceMethode),
                SpectroGuideToleranceMethodeEnum.dEStar));
            // makeDefault is false here, so the settings object is attached without MakeDefault; a
            // null or unknown method leaves ToleranceSettings null.
            this.SetToleranceMethode(ToleranceMethode.Value, false); // ensure that tolerance settings are valid

            ViewWeighted = AddProp(new InheritancePropertyBool(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_ViewWeighted),
                false));
            UvCutOnly = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_UvCutOnly), false));

            SMC = AddProp(new InheritancePropertyBool(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_StandardSMC),
                false));
            IsOvermeasureAllowed = AddProp(new InheritancePropertyBool(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_StandardIsOvermeasureAllowed),
                true));
            CountMeasureStandard = AddProp(new InheritancePropertyInt32(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_StandardCount_measure_std),
                5, 1, 20));
            CountMeasure = AddProp(new InheritancePropertyInt32(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_StandardCount_measure),
                3, 1, 20));
            FluoroLimitControl = AddProp(new InheritancePropertyBool(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_StandardFluoroLimitControl),
                true));
            FluoroLimitPassFail = AddProp(new InheritancePropertyBool(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_StandardFluoroLimitPassFail),
                false));
            FluoroLimit = AddProp(new InheritancePropertyFloat(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_StandardFluoroLimit),
                33));
            DeWithoutFluoroLimitEnabled = AddProp(new InheritancePropertyBool(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_StandardDeWithoutFluoroLimitEnabled),
                false));
            DeWithoutFluoroLimitPassFail = AddProp(new InheritancePropertyBool(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_StandardDeWithoutFluoroLimitPassFail),
                false));
            DeWithoutFluoroLimit = AddProp(new InheritancePropertyFloat(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_StandardDeWithoutFluoroLimit),
                200));

            DeviceStatisticsDisplay = AddProp(new InheritancePropertyEnum(
                PropertyCollection,
                new PropertyIdentifier(NumberRange.Id_StandardSolidColorDeviceStatisticDisplay),
                DeviceStatisticDisplayEnum.Instance, DeviceStatisticDisplayEnum.Delta));
            // StatisticDisplay1 defaults to Average and the two additional displays to Off, which
            // GetAllStatisticDisplays skips.
            StatisticDisplay1 = AddProp(new InheritancePropertyEnum(
                PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardStatisticDisplay),
                StatisticEnum.Instance, StatisticEnum.Average));
            StatisticDisplay2 = AddProp(new InheritancePropertyEnum(
                PropertyCollection,
                new PropertyIdentifier(NumberRange.Id_StandardAdditionalStatisticDisplay2),
                StatisticEnum.Instance,
                StatisticEnum.Off));
            StatisticDisplay3 = AddProp(new InheritancePropertyEnum(
                PropertyCollection,
                new PropertyIdentifier(NumberRange.Id_StandardAdditionalStatisticDisplay3),
                StatisticEnum.Instance,
                StatisticEnum.Off));

            // IllObs1 defaults to D65_10 and the other two slots to Off; GetAllIllObs and
            // IsIllObsActive treat Off as an unused slot.
            IllObs1 = AddProp(new InheritancePropertyEnum(
                propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTrippleIllObs1),
                IllObsEnum.Instance, IllObsEnum.D65_10));
            IllObs2 = AddProp(new InheritancePropertyEnum(
                propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTrippleIllObs2),
                IllObsEnum.Instance, IllObsEnum.Off));
            IllObs3 = AddProp(new InheritancePropertyEnum(
                propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTrippleIllObs3),
                IllObsEnum.Instance, IllObsEnum.Off));
            // Only the first slot's pass/fail flag defaults to true.
            IllObs1PassFail = AddProp(new InheritancePropertyBool(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_IllObs1PassFail),
                true));
            IllObs2PassFail = AddProp(new InheritancePropertyBool(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_IllObs2PassFail),
                false));
            IllObs3PassFail = AddProp(new InheritancePropertyBool(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_IllObs3PassFail),
                false));

            // Uses the nested notifying subclass, so every write of its Value also raises
            // SpectroGuideGeometryChanged on the root standard.
            Is45To0Standard = AddProp(new NotifyInheritancePropertyBool(
                this,
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_Is45To0Standard),
                false));

            SpinSpexSelection = AddProp(new InheritancePropertyEnum(
                propertyCollection,
                new PropertyIdentifier(NumberRange.Id_SpinSpexSelection),
                SpinSpexEnum.Instance,
                SpinSpexEnum.Instance.Default));

            // Each scale child receives this object; all of them must be added before the loops
            // below, which find them only through Children.
            WIE313_73 = Add(new SpectroGuideScaleWIE313_73Settings(this));
            WICIE_E313 = Add(new SpectroGuideScaleWICIE_E313Settings(this));
            YIE313_73 = Add(new SpectroGuideScaleYIE313_73Settings(this));
            WIBerger = Add(new SpectroGuideScaleWIBergerSettings(this));
            YICIEE313 = Add(new SpectroGuideScaleYICIEE313Settings(this));
            YID1925 = Add(new SpectroGuideScaleYID1925Settings(this));
            Gs = Add(new SpectroGuideScaleGSSettings(this));
            Ssr = Add(new SpectroGuideScaleSsrSettings(this));
            My = Add(new SpectroGuideScaleMySettings(this));
            Mc = Add(new SpectroGuideScaleMcSettings(this));
            DM = Add(new SpectroGuideScaleDMSettings(this));
            MIIllObs = Add(new SpectroGuideScaleMIIllObsSettings(this));
            Opacity = Add(new SpectroGuideScaleOpacitySettings(this));
            APPTS = Add(new SpectroGuideScaleAPPTSSettings(this));
            TSMax = Add(new SpectroGuideScaleTSMaxSettings(this));
            TS = Add(new SpectroGuideScaleTSSettings(this));
            GlossDeltaLegacy = Add(new SpectroGuideScaleDGloss60Settings(this));
            Gloss = Add(new SpectroGuideScaleGloss60Settings(this));

            // register for tolerance planer sync
            foreach (SpectroGuideScaleSettings scaleSetting in this.Children.OfType<SpectroGuideScaleSettings>())
            {
                // SyncTolerances casts the event sender to a tolerance group type, so these events
                // must be raised with a tolerance group as sender, not with the scale itself.
                scaleSetting.ToleranceChanged += this.SyncTolerances;
            }
            foreach (SpectroGuideGlossScaleSettings scaleSetting in this.Children.OfType<SpectroGuideGlossScaleSettings>())
            {
                // Same subscription for gloss scales; the shared handler tells the two kinds apart
                // by the sender's type.
                scaleSetting.ToleranceChanged += this.SyncTolerances;
            }
        }

        public InheritancePropertyEnum SpinSpexSelection { get; }

        /// <summary>
        /// The explicit interface members expose only the current Value of each inheritance
        /// property, not the property object.
        /// </summary>
        UserTypeValue ISolidColorSettings.SpinSpexSelection => this.SpinSpexSelection.Value;

        public InheritancePropertyEnum IllObs1 { get; }

        public InheritancePropertyEnum IllObs2 { get; }

        public InheritancePropertyEnum IllObs3 { get; }

        public InheritancePropertyBool IllObs1PassFail { get; }

        public InheritancePropertyBool IllObs2PassFail { get; }

        public InheritancePropertyBool IllObs3PassFail { get; }

        public InheritancePropertyBool UvCutOnly { get; }

        public InheritancePropertyBool Is45To0Standard { get; }

        bool ISolidColorSettings.Is45To0Standard => this.Is45To0Standard.Value;

        public InheritancePropertyBool FluoroLimitControl { get; }

        public InheritancePropertyBool FluoroLimitPassFail { get; }

        public InheritancePropertyFloat FluoroLimit { get; }

        public InheritancePropertyBool DeWithoutFluoroLimitEnabled { get; }

        bool ISolidColorSettings.DeWithoutFluoroLimitEnabled => this.DeWithoutFluoroLimitEnabled.Value;

        public InheritancePropertyFloat DeWithoutFluoroLimit { get; }

        public InheritancePropertyBool DeWithoutFluoroLimitPassFail { get; }

        public InheritancePropertyEnum DeviceStatisticsDisplay { get; }

        public InheritancePropertyEnum StatisticDisplay1 { get; }

        public InheritancePropertyEnum StatisticDisplay2 { get; }

        public InheritancePropertyEnum StatisticDisplay3 { get; }

        public SpectroGuideScaleWIE313_73Settings WIE313_73 { get; }

        public SpectroGuideScaleWICIE_E313Settings WICIE_E313 { get; }

        public SpectroGuideScaleYIE313_73Settings YIE313_73 { get; }

        public SpectroGuideScaleWIBergerSettings WIBerger { get; }

        public SpectroGuideScaleYICIEE313Settings YICIEE313 { get; }

        public SpectroGuideScaleYID1925Settings YID1925 { get; }

        public SpectroGuideScaleGSSettings Gs { get; }

        public SpectroGuideScaleSsrSettings Ssr { get; }

        public SpectroGuideScaleMySettings My { get; }

        public SpectroGuideScaleMcSettings Mc { get; }

        public SpectroGuideScaleDMSettings DM { get; }

        public SpectroGuideScaleMIIllObsSettings MIIllObs { get; }

        public SpectroGuideScaleOpacitySettings Opacity { get; }

        public SpectroGuideScaleAPPTSSettings APPTS { get; }

        public SpectroGuideScaleTSMaxSettings TSMax { get; }

        public SpectroGuideScaleTSSettings TS { get; }

        public SpectroGuideScaleDGloss60Settings GlossDeltaLegacy { get; }

        public SpectroGuideScaleGloss60Settings Gloss { get; }

        /// <summary>
        /// Null unless the constructor was called with supportsValueSettings true.
        /// </summary>
        public SpectroGuideValueSettingsFascade ValueSettings { get; set; }

        IValueSettingsFascade ISolidColorSettings.ValueSettings => this.ValueSettings;

        public InheritancePropertyBool SMC { get; }

        public InheritancePropertyBool IsOvermeasureAllowed { get; }

        public InheritancePropertyBool ViewWeighted { get; }

        public InheritancePropertyInt32 CountMeasureStandard { get; }

        public InheritancePropertyInt32 CountMeasure { get; }

        /// <summary>
        /// The private setter is used by OnToleranceMethodeChanged to set it to null when no
        /// settings class matches, which is why MakeStandardForGroup accesses it with ?.
        /// </summary>
        public InheritancePropertyEnum ToleranceMethode { get; private set; }

        public SpectroGuideDeltaEColorSettings ToleranceSettings
        {
            get
            {
                return this.toleranceSettings;
            }
            set
            {
                // ChangeChild receives the old child and the new one, so it must run before the
                // field is overwritten; either may be null, as OnToleranceMethodeChanging assigns
                // null.
                this.ChangeChild(this.toleranceSettings, value);
                this.toleranceSettings = value;
                // Raised on every assignment, including null or the same object.
                this.RaisePropertyChanged(() => this.ToleranceSettings);
            }
        }

        ISolidColorDeltaEColorSettings ISolidColorSettings.ToleranceSettings => this.ToleranceSettings;

        public IEnumerable<ToleranceScaleSettingsFascade> AvailableGlossScaleSettings
        {
            get
            {
                // Gloss scales that pass the gloss overload of IsAvailable; unlike
                // GetAvailableScaleSettings this ignores WithTolerances. ToList takes a snapshot,
                // so later tolerance edits do not change a list already returned.
                return this.Children.OfType<SpectroGuideGlossScaleSettings>().Where(this.IsAvailable).ToList();
            }
        }

        /// <summary>
        /// Maps slot numbers 1 to 3 to IllObs1 to IllObs3; any other number, including 0, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public InheritancePropertyEnum GetIllObs(int illObsId)
        {
            switch (illObsId)
            {
                case 1:
                    return this.IllObs1;

                case 2:
                    return this.IllObs2;

                case 3:
                    return this.IllObs3;

                default:
                    throw new ArgumentOutOfRangeException(nameof(illObsId));
            }
        }

        /// <summary>
        /// Fixed for this class, independent of any property value.
        /// </summary>
        public Lorvenex.Data.DeviceFamily DeviceFamily => Lorvenex.Data.DeviceFamily.SpectroGuideFamily;

        public bool IsIllObsActive(int illObsId)
        {
            // Active means the slot has a value that is neither null nor Off; for example IllObs2
            // at its default Off gives false. An id outside 1 to 3 throws from GetIllObs.
            return this.GetIllObs(illObsId).HasValue && this.GetIllObs(illObsId).Value != null
                                                     && this.GetIllObs(illObsId).Value != IllObsEnum.Off;
        }

        public int? GetIllObsIndex(UserTypeValue illObs)
        {
            // Checks slots in the order 1, 2, 3 with == and returns the first match, so if IllObs1
            // and IllObs2 both hold D65_10 the result is 1; no match gives null. Off is not
            // excluded: passing Off returns 2 when IllObs1 differs and IllObs2 is Off.
            return (this.IllObs1.Value == illObs)
                ? 1
                : ((this.IllObs2?.Value == illObs)
                    ? 2
                    : ((this.IllObs3?.Value == illObs) ? 3 : default(int?)));
        }

        public IEnumerable<UserTypeValue> GetAllIllObs()
        {
            // This is a lazy iterator, so slot values are read when the caller enumerates, not at
            // the call. Slot 1 is always yielded even if Off or null; slots 2 and 3 only when set
            // and not Off, so the constructor defaults yield just D65_10.
            yield return this.IllObs1.Value;
            if (this.IllObs2?.Value != null && this.IllObs2.Value != IllObsEnum.Off)
            {
                yield return this.IllObs2.Value;
            }
            if (this.IllObs3?.Value != null && this.IllObs3.Value != IllObsEnum.Off)
            {
                yield return this.IllObs3.Value;
            }
        }

        public IEnumerable<UserTypeValue> GetAllStatisticDisplays()
        {
            // Same pattern as GetAllIllObs: the first display always appears, the other two only
            // when not Off, so the defaults yield just Average.
            yield return this.StatisticDisplay1.Value;
            if (this.StatisticDisplay2?.Value != null && this.StatisticDisplay2.Value != StatisticEnum.Off)
            {
                yield return this.StatisticDisplay2.Value;
            }
            if (this.StatisticDisplay3?.Value != null && this.StatisticDisplay3.Value != StatisticEnum.Off)
            {
                yield return this.StatisticDisplay3.Value;
            }
        }

        /// <summary>
        /// Without tolerances the base result is used unchanged; with them, the result is the scale
        /// children that pass IsAvailable, built with ToList at call time. Where(this.IsAvailable)
        /// binds to the SpectroGuideScaleSettings overload because of the element type.
        /// </summary>
        protected override IEnumerable<ToleranceScaleSettingsFascade> GetAvailableScaleSettings()
        {
            if (!this.WithTolerances)
            {
                return base.GetAvailableScaleSettings();
            }

            return this.Children.OfType<SpectroGuideScaleSettings>().Where(this.IsAvailable).ToList();
        }

        protected override IEnumerable<ToleranceScaleSettingsFascade> GetScaleSettings()
        {
            // Narrows the base list to SpectroGuideScaleSettings; GetGlossScaleSettings therefore
            // calls base.GetScaleSettings directly instead of going through this override.
            return base.GetScaleSettings().Where(s => s is SpectroGuideScaleSettings);
        }
        IEnumerable<IToleranceGroupedScaleSettings> ISolidColorSettings.GetGlossScaleSettings()
        {
            // Keeps only entries that implement IToleranceGroupedScaleSettings; any others are
            // dropped without error.
            return this.GetGlossScaleSettings().OfType<IToleranceGroupedScaleSettings>();
        }
        public IToleranceGroupedScaleSettingsWithPassFailFlag GetGlossAbsoluteSetting()
        {
            // Returns the absolute gloss scale, not GlossDeltaLegacy.
            return this.Gloss;
        }

        public IEnumerable<ToleranceScaleSettingsFascade> GetGlossScaleSettings()
        {
            return
                base.GetScaleSettings()
                    .Where(s => s is SpectroGuideGlossScaleSettings);
        }

        /// <summary>
        /// An inactive scale counts as available. An active scale is available only while at least
        /// one tolerance property in its SpectroGuideScaleGroupSettings children has no value; with
        /// every tolerance set, or with no tolerance properties at all, Any returns false and the
        /// scale is left out.
        /// </summary>
        private bool IsAvailable(SpectroGuideScaleSettings item)
        {
            if (!item.IsActive)
            {
                // this will not used
                return true;
            }

            return item.Children.OfType<SpectroGuideScaleGroupSettings>()
                .SelectMany(i => i.Properties.OfType<InheritancePropertyScaleTolerance>()).Any(
                    t => !t.HasValue);
        }

        /// <summary>
        /// Same rule as the overload above, applied to gloss scales.
        /// </summary>
        private bool IsAvailable(SpectroGuideGlossScaleSettings item)
        {
            if (!item.IsActive)
            {
                // this will not used
                return true;
            }

            return item.Children.OfType<SpectroGuideScaleGroupSettings>()
                .SelectMany(i => i.Properties.OfType<InheritancePropertyScaleTolerance>()).Any(
                    t => !t.HasValue);
        }

        /// <summary>
        /// First step of a method change: the current settings are detached first (the setter
        /// notifies with null), then ClearDescendantsWithCurrent runs on the detached object. The
        /// value argument is not used. With no settings attached, only the change notification
        /// happens.
        /// </summary>
        public void OnToleranceMethodeChanging(UserTypeValue value)
        {
            var settings = this.ToleranceSettings;
            this.ToleranceSettings = null;
            if (settings == null)
            {
                return;
            }

            settings.ClearDescendantsWithCurrent();
        }

        public void OnToleranceMethodeChanged(UserTypeValue value)
        {
            // Second step: builds and defaults the settings for the new method. If value is null
            // or matches no class, the method property clears its descendants and is dropped.
            // ToleranceMethode then stays null, and ToleranceSettings keeps what
            // OnToleranceMethodeChanging left.
            if (!this.SetToleranceMethode(value, true))
            {
                this.ToleranceMethode?.ClearDescendantsWithCurrent(this);
                this.ToleranceMethode = null;
            }
        }
        internal override void MakeStandardForGroup()
        {
            // Calls ClearCurrent on the listed properties before the base runs. The fluoro and
            // delta-E limit properties, UvCutOnly, IsOvermeasureAllowed and
            // DeviceStatisticsDisplay are not among them.
            this.ToleranceMethode?.ClearCurrent();
            this.CountMeasure?.ClearCurrent();
            this.CountMeasureStandard?.ClearCurrent();
            this.SMC?.ClearCurrent();
            this.IllObs1.ClearCurrent();
            this.IllObs2.ClearCurrent();
            this.IllObs3.ClearCurrent();
            this.IllObs1PassFail.ClearCurrent();
            this.IllObs2PassFail.ClearCurrent();
            this.IllObs3PassFail.ClearCurrent();
            this.ViewWeighted.ClearCurrent();
            this.StatisticDisplay1.ClearCurrent();
            this.StatisticDisplay2.ClearCurrent();
            this.StatisticDisplay3.ClearCurrent();
            this.Is45To0Standard.ClearCurrent();
            this.SpinSpexSelection.ClearCurrent();
            base.MakeStandardForGroup();
        }

        internal bool SetToleranceMethode(UserTypeValue value, bool makeDefault)
        {
            // Creates a fresh settings object for the method using the root standard and this
            // property collection; methods are matched by Id, not by object identity. Null or an
            // unmatched Id returns false and leaves ToleranceSettings untouched.
            if (value == null)
            {
                return false;
            }

            SpectroGuideDeltaEColorSettings settings = null;
            if (value.Id == SpectroGuideToleranceMethodeEnum.dEStar.Id)
            {
                settings = new SpectroGuideDeltaEStarSettings((StandardFascade)this.Root, this.PropertyCollection);
            }
            else if (value.Id == SpectroGuideToleranceMethodeEnum.dEcmc.Id)
            {
                settings = new SpectroGuideDeltaECmcSettings((StandardFascade)this.Root, this.PropertyCollection);
            }
            else if (value.Id == SpectroGuideToleranceMethodeEnum.dEStar94.Id)
            {
                settings = new SpectroGuideDeltaEStar94Settings((StandardFascade)this.Root, this.PropertyCollection);
            }
            else if (value.Id == SpectroGuideToleranceMethodeEnum.dE2000.Id)
            {
                settings = new SpectroGuideDeltaE2000Settings((StandardFascade)this.Root, this.PropertyCollection);
            }
            else if (value.Id == SpectroGuideToleranceMethodeEnum.dEh.Id)
            {
                settings = new SpectroGuideDeltaEhSettings((StandardFascade)this.Root, this.PropertyCollection);
            }
            else if (value.Id == SpectroGuideToleranceMethodeEnum.dE99.Id)
            {
                settings = new SpectroGuideDeltaE99Settings((StandardFascade)this.Root, this.PropertyCollection);
            }
            else if (value.Id == SpectroGuideToleranceMethodeEnum.dE99o.Id)
            {
                settings = new SpectroGuideDeltaE99oSettings((StandardFascade)this.Root, this.PropertyCollection);
            }
            else if (value.Id == SpectroGuideToleranceMethodeEnum.Xyz.Id)
            {
                settings = new SpectroGuideDeltaEXyzSettings((StandardFascade)this.Root, this.PropertyCollection);
            }

            if (settings != null)
            {
                if (makeDefault)
                {
                    // MakeDefault runs before the object is attached, so listeners of the
                    // ToleranceSettings change already see the defaulted values.
                    settings.MakeDefault();
                }

                this.ToleranceSettings = settings;
            }

            return settings != null;
        }

        private void SyncTolerances(object sender, EventArgs e)
        {
            // syncing is an instance flag. Writing limits to partners may raise ToleranceChanged
            // again; while the flag is set, those nested calls return at once. It is reset only
            // after the copy completes.
            if (this.syncing)
            {
                // avoid recursion
                return;
            }

            this.syncing = true;
            // Scale groups are matched by type; every other sender is cast to the gloss group
            // type, so a sender of neither type throws InvalidCastException.
            if (sender is SpectroGuideScaleGroupSettings groupSettings)
            {
                this.SyncSingleTolerances(groupSettings);
            }
            else
            {
                this.SyncSingleTolerances((SpectroGuideGlossScaleGroupSettings)sender);
            }

            this.syncing = false;
        }

        private void SyncSingleTolerances(SpectroGuideGlossScaleGroupSettings groupSettings)
        {
            // The group's Parent must be a gloss scale. Partners are all other groups of that
            // parent, compared by reference: with groups A, B and C, a change in A copies A's
            // limits into B and C.
            var partners = ((SpectroGuideGlossScaleSettings)groupSettings.Parent).ToleranceGroups.Where(t => t != groupSettings);
            foreach (var partner in partners)
            {
                // Factor 1 copies the limits unchanged.
                this.SyncTolerances(groupSettings, partner, 1f);
            }
        }

        private void SyncSingleTolerances(SpectroGuideScaleGroupSettings groupSettings)
        {
            // Same partner selection for non-gloss scales; the group's Parent must be a
            // SpectroGuideScaleSettings.
            var partners = ((SpectroGuideScaleSettings)groupSettings.Parent).ToleranceGroups.Where(t => t != groupSettings);
            foreach (var partner in partners)
            {
                this.SyncTolerances(groupSettings, partner, 1f);
            }
        }

        private void SyncTolerances(SpectroGuideScaleGroupSettings settings, SpectroGuideScaleGroupSettings partner, float factor)
        {
            // Each of the three tolerance properties is copied only when both groups have it and
            // the source has a value. The four limits are copied together, so a null limit in the
            // source becomes null in the partner.
            if (partner.D8Spex != null && settings.D8Spex != null)
            {
                if (settings.D8Spex.HasValue)
                {
                    // Each limit is written separately; if a partner write raises
                    // ToleranceChanged, SyncTolerances re-enters and stops at the syncing guard.
                    partner.D8Spex.MaxFailed = this.CalculateValue(settings.D8Spex.MaxFailed, factor);
                    partner.D8Spex.MinFailed = this.CalculateValue(settings.D8Spex.MinFailed, factor);
                    partner.D8Spex.MaxWarning = this.CalculateValue(settings.D8Spex.MaxWarning, factor);
                    partner.D8Spex.MinWarning = this.CalculateValue(settings.D8Spex.MinWarning, factor);
                }
            }

            if (partner.D8Spin != null && settings.D8Spin != null)
            {
                if (settings.D8Spin.HasValue)
                {
                    partner.D8Spin.MaxFailed = this.CalculateValue(settings.D8Spin.MaxFailed, factor);
                    partner.D8Spin.MinFailed = this.CalculateValue(settings.D8Spin.MinFailed, factor);
                    partner.D8Spin.MaxWarning = this.CalculateValue(settings.D8Spin.MaxWarning, factor);
                    partner.D8Spin.MinWarning = this.CalculateValue(settings.D8Spin.MinWarning, factor);
                }
            }

            if (partner.Dir45To0 != null && settings.Dir45To0 != null)
            {
                if (settings.Dir45To0.HasValue)
                {
                    partner.Dir45To0.MaxFailed = this.CalculateValue(settings.Dir45To0.MaxFailed, factor);
                    partner.Dir45To0.MinFailed = this.CalculateValue(settings.Dir45To0.MinFailed, factor);
                    partner.Dir45To0.MaxWarning = this.CalculateValue(settings.Dir45To0.MaxWarning, factor);
                    partner.Dir45To0.MinWarning = this.CalculateValue(settings.Dir45To0.MinWarning, factor);
                }
            }
        }

        private void SyncTolerances(
            SpectroGuideGlossScaleGroupSettings settings,
            SpectroGuideGlossScaleGroupSettings partner,
            float factor)
        {
            // Unlike the scale version, this copies whenever both tolerances exist, without
            // checking HasValue on the source.
            if (partner.Tolerance != null && settings.Tolerance != null)
            {
                partner.Tolerance.MaxFailed = this.CalculateValue(settings.Tolerance.MaxFailed, factor);
                partner.Tolerance.MinFailed = this.CalculateValue(settings.Tolerance.MinFailed, factor);
                partner.Tolerance.MaxWarning = this.CalculateValue(settings.Tolerance.MaxWarning, factor);
                partner.Tolerance.MinWarning = this.CalculateValue(settings.Tolerance.MinWarning, factor);
            }
        }

        private float? CalculateValue(float? value, float factor)
        {
            // Lifted multiplication: null stays null, and for example 2.5 with factor 1 gives 2.5.
            return value * factor;
        }

        private void OnGeometryChanged()
        {
            // Reports the geometry change to the root standard under the
            // SpectroGuideGeometryChanged id.
            this.standardFascade.OnPropertyChanged(StandardFascadeChangeGuids.SpectroGuideGeometryChanged);
        }

        // ReSharper restore InconsistentNaming
        private bool syncing;
        /// <summary>
        /// Root argument of the constructor, used in this class only by OnGeometryChanged.
        /// </summary>
        private readonly StandardFascade standardFascade;

        /// <summary>
        /// InheritancePropertyBool that calls back into its owning settings after each write; used
        /// for Is45To0Standard.
        /// </summary>
        private class NotifyInheritancePropertyBool : InheritancePropertyBool
        {
            private readonly SpectroGuideSettings parent;

            public NotifyInheritancePropertyBool(SpectroGuideSettings parent,
                InheritancePropertyCollection parentCollection,
                PropertyIdentifier identifier,
                bool defaultValue)
                : base(parentCollection, identifier, defaultValue)
            {
                this.parent = parent;
            }

            public override bool Value
            {
                get
                {
                    return base.Value;
                }
                set
                {
                    // The base value is stored first, so a geometry handler reading the property
                    // sees the new value. The notification is sent on every set, even when the
                    // value does not change.
                    base.Value = value;
                    // With a null parent, only the value is stored.
                    this.parent?.OnGeometryChanged();
                }
            }
        }
    }
}
