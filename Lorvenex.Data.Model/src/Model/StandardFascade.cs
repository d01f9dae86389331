/*
 * Builds an editable settings view over a chain of Standard records that a StandardFascadeCursor
 * selects, such as a group followed by the standard beneath it. The constructor creates one root
 * property collection. It then registers properties and per-device settings objects only for the
 * device families it was given. The choice of tolerance method decides which DeltaE settings
 * object is held in ToleranceSettings, and that object is rebuilt whenever the method changes.
 * Property and collection changes from the inheritance base arrive through the OnPropertyChanged,
 * OnPropertyRemoved and OnCollectionRemoved overloads. Each of these raises Changed with the
 * current or given Standard, then logs through ModelGuard. Some change GUIDs also trigger S-factor
 * recalculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Model.LorvenexMac;
using Lorvenex.Data.Model.CloudRunner;
using Lorvenex.Data.Model.FilmThickness;
using Lorvenex.Data.Model.HazeGard;
using Lorvenex.Data.Model.MicroGloss;
using Lorvenex.Data.Model.SpectroGuide;
using Lorvenex.Data.Model.Spectro2Profiler;
using Lorvenex.Data.Model.WaveScan;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model
{
    /// <summary>
    /// Root of the inheritance tree for one standard view. It supplies the base class with the
    /// current, ancestor and descendant collections taken from the cursor. The BYKmac-only
    /// properties and any settings object for an unsupported family stay null, so callers must
    /// null-check them.
    /// </summary>
    public class StandardFascade : InheritanceFascadeRoot
    {
        private bool isReadOnly;
        /// <summary>
        /// Holds the DeltaE settings matching the current tolerance method. SetToleranceMethode
        /// replaces it and OnToleranceMethodeChanging sets it to null.
        /// </summary>
        private DeltaEColorSettings toleranceSettings;
        private EffectSettings effectSettings;
        private CloudRunnerSettings cloudRunnerSettings;
        private WaveScanSettings waveScanSettings;
        private MicroGlossSettings microGlossSettings;
        private FilmThicknessSettings filmThicknessSettings;
        /// <summary>
        /// Uses the same type as waveScanSettings but is built on its own device-family child
        /// collection, with the last constructor flag set to true.
        /// </summary>
        private WaveScanSettings waveScanTSettings;
        private HazeGardSettings hazeGardSettings;
        private ValueSettingsFascade valueSettings;
        private Spectro2ProfilerSettings spectro2ProfilerSettings;
        private SpectroGuideSettings spectroGuideSettings;

        /// <summary>
        /// Source for every root, ancestor and descendant lookup in the overrides at the end of the
        /// class. It also supplies the Standard passed in Changed arguments when none is given.
        /// </summary>
        public StandardFascadeCursor Cursor { get; }

        /// <summary>
        /// Every InheritanceProperty of this fascade is created on this collection.
        /// GetPropertyCollection returns it, so families that receive that call share it with the
        /// fascade's own properties.
        /// </summary>
        public InheritancePropertyCollection RootCollection { get; }

        /// <summary>
        /// This property and the ones that follow up to ToleranceMethode are only created when the
        /// BYKmac family is supported and are null otherwise. MakeStandardForGroup uses
        /// null-conditional calls on them for that reason.
        /// </summary>
        public InheritancePropertyBool SMC { get; }

        public InheritancePropertyEnum IllObs { get; }

        public InheritancePropertyEnum StatisticDisplay { get; }

        public InheritancePropertyInt32 CountMeasureStandard { get; }

        public InheritancePropertyInt32 CountMeasure { get; }

        public InheritancePropertyBool Flop { get; }

        public InheritancePropertyBool dMax { get; }

        public InheritancePropertyBool FluoroLimitControl { get; }

        public InheritancePropertyFloat FluoroLimit { get; }

        public InheritancePropertyBool TemperatureControl { get; }

        public InheritancePropertyEnum TemperatureControlMin { get; }

        public InheritancePropertyEnum TemperatureControlMax { get; }

        /// <summary>
        /// The setter is private because OnToleranceMethodeChanged sets this to null when the
        /// selected method cannot be mapped to a settings class.
        /// </summary>
        public InheritancePropertyToleranceMethode ToleranceMethode { get; private set; }

        /// <summary>
        /// Created for every family set. OnInheritancePropertyChanged rejects changes unless the
        /// fascade type is Group or IndividualStandard, and OnCanMakeDefault keeps MakeDefault from
        /// resetting it.
        /// </summary>
        public InheritancePropertyString Password { get; }

        /// <summary>
        /// Preconditions are a non-null cursor and a non-null, non-empty family sequence. The order
        /// of construction matters: RootCollection must exist before any property is added, and
        /// EffectSettings must exist before SetToleranceMethode runs.
        /// </summary>
        public StandardFascade(StandardFascadeType type, StandardFascadeCursor cursor, IEnumerable<DeviceFamily> families, bool supportsValueSettings = false)
        {
            if (cursor == null)
            {
                throw new ArgumentNullException(nameof(cursor));
            }

            if (families == null)
            {
                throw new ArgumentNullException(nameof(families));
            }
            // The families are copied into the fascade's own list before the emptiness check. This
            // way the sequence is enumerated once, and SupportsDeviceFamily works on the stored
            // list from here on.
            DeviceFamilies = new List<DeviceFamily>();
            DeviceFamilies.AddRange(families);
            // An empty family list throws here. Without this check the fascade would be left with
            // only a Password property.
            if (!DeviceFamilies.Any())
            {
                throw new ArgumentException(nameof(families));
            }


            this.StandardFascadeType = type;
            this.SupportsValueSettings = supportsValueSettings;
            this.Cursor = cursor;

            // Must come before the first AddProp call, because every property below is constructed
            // against RootCollection.
            this.RootCollection = new InheritancePropertyCollection(this, this);

            Password = this.AddProp(new InheritancePropertyString(this.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardPassword)));

            // BYKmac properties with their initial values, for example 5, 1 and 20 for
            // CountMeasureStandard and 0.33 for FluoroLimit. EffectSettings is created here so
            // that SetToleranceMethode, called in the later BYKmac block, can pass new defaults
            // into it.
            if (this.SupportsDeviceFamily(DeviceFamily.BYKmacFamily))
            {
                this.StatisticDisplay = this.AddProp(new InheritancePropertyEnum(this.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardStatisticDisplay), StatisticEnum.Instance, StatisticEnum.Average));
                this.CountMeasureStandard = this.AddProp(new InheritancePropertyInt32(this.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardCount_measure_std), 5, 1, 20));
                this.CountMeasure = this.AddProp(new InheritancePropertyInt32(this.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardCount_measure), 3, 1, 20));
                this.SMC = this.AddProp(new InheritancePropertyBool(this.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardSMC), false));
                this.TemperatureControl = this.AddProp(new InheritancePropertyBool(this.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardTempControl), false));
                this.TemperatureControlMin = this.AddProp(new InheritancePropertyEnum(this.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardTempAlarm_Min), TemperatureEnum.Instance, TemperatureEnum.Temp10C_50F));
                this.TemperatureControlMax = this.AddProp(new InheritancePropertyEnum(this.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardTempAlarm_Max), TemperatureEnum.Instance, TemperatureEnum.Temp35C_95F));
                this.IllObs = this.AddProp(new InheritancePropertyEnum(this.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardIllObs), IllObsEnum.Instance, IllObsEnum.D65_10));
                this.Flop = this.AddProp(new InheritancePropertyBool(this.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardFlop), false));
                this.dMax = this.AddProp(new InheritancePropertyBool(this.RootCollection, new PropertyIdentifier(NumberRange.Id_Standarddmax), false));
                this.FluoroLimitControl = this.AddProp(new InheritancePropertyBool(this.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardFluoroLimitControl), true));
                this.FluoroLimit = this.AddProp(new InheritancePropertyFloat(this.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardFluoroLimit), 0.33f));
                this.EffectSettings = this.Add(new EffectSettings(this));
                // Unlike the other settings objects, this one is assigned directly instead of
                // going through Add, and it is created on the shared root collection with
                // tolerances enabled.
                this.LorvenexMacIndicesSettings = new LorvenexMacIndicesSettings(this, this, GetPropertyCollection(), withTolerances: true);
            }

            if (this.SupportsDeviceFamily(DeviceFamily.CloudRunnerFamily))
            {
                // CloudRunner, WaveScan and HazeGard settings are created on the shared root
                // collection. Most of the other families below get a dedicated child collection
                // instead.
                this.CloudRunnerSettings = this.Add(new CloudRunnerSettings(this, this, this.GetPropertyCollection(), true));
            }

            if (this.SupportsDeviceFamily(DeviceFamily.WaveScanFamily))
            {
                this.WaveScanSettings = this.Add(new WaveScanSettings(this, this, this.GetPropertyCollection(), true, false));
            }

            if (this.SupportsDeviceFamily(DeviceFamily.WaveScanTFamily))
            {
                // Adds a child collection for this family. The identifier's predicate finds an
                // existing DeviceFamilySettings with this family's Id, and its factory creates a
                // new one when none exists. MicroGloss, SpectroGuide, Spectro2Profiler and
                // FilmThickness repeat this pattern with their own family.
                var waveScanTCollection = AddCollection(new InheritancePropertyCollection(this, this.RootCollection, new PropertyCollectionIdentifier(x => IsDeviceCollection(x, DeviceFamily.WaveScanTFamily), x => CreateDeviceCollection(x, DeviceFamily.WaveScanTFamily), NumberRangeResources.OrganizerDeviceFamilySettings_Description), this));

                this.WaveScanTSettings = this.Add(new WaveScanSettings(this, this, waveScanTCollection, true, true));
            }

            if (this.SupportsDeviceFamily(DeviceFamily.MicroGlossFamily))
            {
                var microGlossCollection = AddCollection(new InheritancePropertyCollection(this, this.RootCollection, new PropertyCollectionIdentifier(x => IsDeviceCollection(x, DeviceFamily.MicroGlossFamily), x => CreateDeviceCollection(x, DeviceFamily.MicroGlossFamily), NumberRangeResources.OrganizerDeviceFamilySettings_Description), this));
                this.MicroGlossSettings = this.Add(new MicroGlossSettings(this, this, microGlossCollection, true));
            }

            if (this.SupportsDeviceFamily(DeviceFamily.SpectroGuideFamily))
            {
                var spectroGuideCollection = AddCollection(new InheritancePropertyCollection(this, this.RootCollection, new PropertyCollectionIdentifier(x => IsDeviceCollection(x, DeviceFamily.SpectroGuideFamily), x => CreateDeviceCollection(x, DeviceFamily.SpectroGuideFamily), NumberRangeResources.OrganizerDeviceFamilySettings_Description), this));

                // supportsValueSettings is forwarded so the family's settings object can build its
                // own ValueSettings. GetValueToleranceGroupForDevice later reads that object.
                this.SpectroGuideSettings = this.Add(new SpectroGuideSettings(this, this, spectroGuideCollection, true, supportsValueSettings));
            }

            if (this.SupportsDeviceFamily(DeviceFamily.SpectroProfilerFamily))
            {
                var spectro2ProfilerCollection = AddCollection(new InheritancePropertyCollection(this, this.RootCollection, new PropertyCollectionIdentifier(x => IsDeviceCollection(x, DeviceFamily.SpectroProfilerFamily), x => CreateDeviceCollection(x, DeviceFamily.SpectroProfilerFamily), NumberRangeResources.OrganizerDeviceFamilySettings_Description), this));

                this.Spectro2ProfilerSettings = this.Add(new Spectro2ProfilerSettings(this, this, spectro2ProfilerCollection, true, supportsValueSettings));
            }

            if (this.SupportsDeviceFamily(DeviceFamily.HazeGardFamily))
            {
                this.HazeGardSettings = this.Add(new HazeGardSettings(this, this, this.GetPropertyCollection()));
            }

            if (this.SupportsDeviceFamily(DeviceFamily.BYKmacFamily))
            {
                // Creates the tolerance method property with dEStar as its initial value. It then
                // builds the matching ToleranceSettings with makeDefault false, so the new
                // settings object is not reset to defaults while the fascade is still being
                // constructed.
                this.ToleranceMethode = this.AddProp(new InheritancePropertyToleranceMethode(this.RootCollection, new PropertyIdentifier(NumberRange.Id_StandardToleranceMethode), ToleranceMethodeEnum.dEStar));
                this.SetToleranceMethode(this.ToleranceMethode.Value, false);

                // ValueSettings exists only when both BYKmac and supportsValueSettings hold.
                // Otherwise it stays null, and GetValueToleranceGroupForDevice returns null for
                // BYKmac.
                if (supportsValueSettings)
                {
                    this.ValueSettings = this.Add(new ValueSettingsFascade(this, this.RootCollection, this));
                }
            }

            if (this.SupportsDeviceFamily(DeviceFamily.FilmThicknessFamily))
            {
                var filmThicknessCollection = AddCollection(new InheritancePropertyCollection(this, this.RootCollection, new PropertyCollectionIdentifier(x => IsDeviceCollection(x, DeviceFamily.FilmThicknessFamily), x => CreateDeviceCollection(x, DeviceFamily.FilmThicknessFamily), NumberRangeResources.OrganizerDeviceFamilySettings_Description), this));

                this.FilmThicknessSettings = this.Add(new FilmThicknessSettings(this, this, filmThicknessCollection, true, supportsValueSettings));
            }
        }

        /// <summary>
        /// The setter raises a change notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsReadOnly 
        { 
            get { return this.isReadOnly; }
            set
            {
                this.isReadOnly = value;
                this.RaisePropertyChanged(() => this.IsReadOnly);
            }
        }
        /// <summary>
        /// The getter walks RootCollection's ancestor-with-current collections and returns the name
        /// of the first Standard whose name is not empty, in the order that sequence yields. If no
        /// Standard has a name, it returns an empty string. The setter writes only to the current
        /// collection.
        /// </summary>
        public string Name
        {
            get
            {
                var standard = this.RootCollection
                    .AncestorWithCurrentCollections
                    .OfType<Standard>()
                    .FirstOrDefault(s => !string.IsNullOrEmpty(s.Name));
                if (standard == null) return string.Empty;

                return standard.Name;
            }
            set
            {
                var currentStandard = this.RootCollection.GetCurrentCollection(false) as Standard;
                // If the current collection is not a Standard, the assignment is silently dropped
                // and no notification is raised.
                if (currentStandard == null) return;
                var oldValue = currentStandard.Name;
                currentStandard.Name = value;
                // Goes through the oldValue overload so that Changed carries the previous name.
                // RaisePropertyChanged then notifies listeners bound to the fascade itself.
                this.OnPropertyChanged(this, this.RootCollection, "Name", oldValue);
                this.RaisePropertyChanged("Name");
            }
        }

        public DeltaEColorSettings ToleranceSettings
        {
            get
            {
                return this.toleranceSettings;
            }
            set
            {
                // ChangeChild receives the old and new objects before the field is overwritten, so
                // the old one can still be reached while it is replaced.
                // OnToleranceMethodeChanging relies on this when it assigns null. The other
                // settings setters below do not call ChangeChild.
                this.ChangeChild(this.toleranceSettings, value);
                this.toleranceSettings = value;
                this.RaisePropertyChanged(() => this.ToleranceSettings);
            }
        }

        public EffectSettings EffectSettings
        {
            get { return this.effectSettings; }
            set
            {
                this.effectSettings = value;
                this.RaisePropertyChanged(() => this.EffectSettings);
            }
        }

        public CloudRunnerSettings CloudRunnerSettings
        {
            get { return this.cloudRunnerSettings; }
            set
            {
                this.cloudRunnerSettings = value;
                this.RaisePropertyChanged(() => this.CloudRunnerSettings);
            }
        }

        public WaveScanSettings WaveScanSettings
        {
            get { return this.waveScanSettings; }
            set
            {
                this.waveScanSettings = value;
                this.RaisePropertyChanged(() => this.WaveScanSettings);
            }
        }

        public MicroGlossSettings MicroGlossSettings
        {
            get { return this.microGlossSettings; }
            set
            {
                this.microGlossSettings = value;
                this.RaisePropertyChanged(() => this.MicroGlossSettings);
            }
        }

        public FilmThicknessSettings FilmThicknessSettings
        {
            get { return this.filmThicknessSettings; }
            set
            {
                this.filmThicknessSettings = value;
                this.RaisePropertyChanged(() => this.FilmThicknessSettings);
            }
        }

        public WaveScanSettings WaveScanTSettings
        {
            get { return this.waveScanTSettings; }
            set
            {
                this.waveScanTSettings = value;
                this.RaisePropertyChanged(() => this.WaveScanTSettings);
            }
        }

        public HazeGardSettings HazeGardSettings
        {
            get { return this.hazeGardSettings; }
            set
            {
                this.hazeGardSettings = value;
                this.RaisePropertyChanged(() => this.HazeGardSettings);
            }
        }

        public ValueSettingsFascade ValueSettings
        {
            get { return this.valueSettings; }
            set
            {
                this.valueSettings = value;
                this.RaisePropertyChanged(() => this.ValueSettings);
            }
        }

        public SpectroGuideSettings SpectroGuideSettings
        {
            get { return this.spectroGuideSettings; }
            set
            {
                this.spectroGuideSettings = value;
                this.RaisePropertyChanged(() => this.SpectroGuideSettings);
            }
        }

        public Spectro2ProfilerSettings Spectro2ProfilerSettings
        {
            get { return this.spectro2ProfilerSettings; }
            set
            {
                this.spectro2ProfilerSettings = value;
                this.RaisePropertyChanged(() => this.Spectro2ProfilerSettings);
            }
        }

        #region Created Fascades

        // Get the Default Individual StandardFascade
        public static StandardFascade GetDefaultIndividualFascade(Standard standard)
        {
            // Cursor with a single part, the given standard, flagged true. It uses
            // DeviceFamily.DefaultFamilies and enables value settings.
            var cursor = new StandardFascadeCursor(new StandardFascadeCursorPart(standard, true));

            return new StandardFascade(StandardFascadeType.IndividualStandard, cursor, DeviceFamily.DefaultFamilies, true);
        }
        public static StandardFascade GetDefaultIndividualFascade(Standard standard, IEnumerable<DeviceFamily> deviceFamilies)
        {
            // Same as the overload above, but with a caller-chosen family set. The constructor
            // throws if that set is empty or null.
            var cursor = new StandardFascadeCursor(new StandardFascadeCursorPart(standard, true));

            return new StandardFascade(StandardFascadeType.IndividualStandard, cursor, deviceFamilies, true);
        }

        // Get the Default Group StandardFascade
        public static StandardFascade GetDefaultGroupFascade(Standard standard)
        {
            // Same single-part cursor as the individual variant. Only the fascade type differs,
            // and that type is what allows the Password property to change.
            var cursor = new StandardFascadeCursor(new StandardFascadeCursorPart(standard, true));

            return new StandardFascade(StandardFascadeType.Group, cursor, DeviceFamily.DefaultFamilies, true);
        }

        // Get the Default Org-Standard Fascade
        public static StandardFascade GetDefaultFascade(Standard group, Standard standard)
        {
            // Two-part cursor with the group first and the standard second, where only the
            // standard part is flagged true. The resulting Standard-type fascade refuses Password
            // changes.
            var cursor = new StandardFascadeCursor(new StandardFascadeCursorPart(group), new StandardFascadeCursorPart(standard, true));

            return new StandardFascade(StandardFascadeType.Standard, cursor, DeviceFamily.DefaultFamilies, true);
        }

        public static StandardFascade GetDefaultFascade(Standard group, Standard standard, IEnumerable<DeviceFamily> deviceFamilies)
        {
            var cursor = new StandardFascadeCursor(new StandardFascadeCursorPart(group), new StandardFascadeCursorPart(standard, true));

            return new StandardFascade(StandardFascadeType.Standard, cursor, deviceFamilies, true);
        }
        #endregion

        /// <summary>
        /// Only SpectroGuide and Spectro2Profiler are handled. The result is null when that family
        /// was not supported at construction, and any other family throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ISolidColorSettings GetSolidColorSettings(DeviceFamily deviceFamily)
        {
            if (deviceFamily == DeviceFamily.SpectroGuideFamily)
            {
                return SpectroGuideSettings;
            }

            if (deviceFamily == DeviceFamily.SpectroProfilerFamily)
            {
                return Spectro2ProfilerSettings;
            }

            throw new ArgumentOutOfRangeException(nameof(deviceFamily));
        }

        /// <summary>
        /// Factory passed to each device child collection's identifier. It creates an enabled
        /// DeviceFamilySettings keyed by the family Id and named after the family.
        /// </summary>
        private DataValueCollectionBase<DataValueBase> CreateDeviceCollection(PropertyCollectionIdentifier identifier, DeviceFamily deviceFamily)
        {
            return new DeviceFamilySettings(deviceFamily.Id)
            {
                Name = deviceFamily.Name,
                IsEnabled = true
            };
        }

        /// <summary>
        /// Matcher paired with CreateDeviceCollection. Any collection that is not a
        /// DeviceFamilySettings is rejected, and a DeviceFamilySettings matches only when
        /// IsForFamily accepts this family's Id.
        /// </summary>
        private bool IsDeviceCollection(DataValueCollectionBase<DataValueBase> collection, DeviceFamily deviceFamily)
        {
            var deviceCollection = collection as DeviceFamilySettings;

            if (deviceCollection == null)
            {
                return false;
            }

            return deviceCollection.IsForFamily(deviceFamily.Id);
        }

        #region Public Methods
        /// <summary>
        /// Public entry point to the base MakeDefault. Password is excluded from the reset through
        /// OnCanMakeDefault.
        /// </summary>
        public void MakeDefaultStandard()
        {
            this.MakeDefault();
        }
        #endregion

        #region InheritanceFascadeRoot Overrides

        // Passwort für einen Fascade macht nur bei Fascades IndividualStandard und Group Sinn
        protected override bool OnCanMakeDefault(InheritanceProperty property)
        {
            // Returning false here keeps MakeDefault from resetting the Password. Every other
            // property uses the base rule.
            if (property == this.Password)
            {
                return false;
            }
            return base.OnCanMakeDefault(property);
        }

        internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
        {
            // The check runs before the base class is notified. For a Standard-type fascade, a
            // Password change therefore throws and never reaches the base handling.
            if (property == this.Password)
            {
                if (this.StandardFascadeType != StandardFascadeType.Group
                    && this.StandardFascadeType != StandardFascadeType.IndividualStandard)
                {
                    throw new InvalidOperationException("Password only allowed for standards groups.");
                }
            }
            base.OnInheritancePropertyChanged(property, propertyName);
        }

        /// <summary>
        /// Clears the current values of the BYKmac settings and Password so that the standard falls
        /// back to its group's values. The null-conditional calls cover fascades where these
        /// properties were never created. The base class is called last.
        /// </summary>
        internal override void MakeStandardForGroup()
        {
            this.ToleranceMethode?.ClearCurrent();
            this.CountMeasure?.ClearCurrent();
            this.CountMeasureStandard?.ClearCurrent();
            this.dMax?.ClearCurrent();
            this.Flop?.ClearCurrent();
            this.IllObs?.ClearCurrent();
            this.SMC?.ClearCurrent();
            this.StatisticDisplay?.ClearCurrent();
            this.Password?.ClearCurrent();
           
            base.MakeStandardForGroup();
        }
        #endregion

        #region Get Standard/Individual/Group
        /// <summary>
        /// Creates a fresh Standard with Guid.Empty and fills it through Merge, using the caller's
        /// options.
        /// </summary>
        public Standard GetMerged(StandardFascadeMergeOptions options)
        {

            var item = StandardOperations.CreateStandard(Guid.Empty);
            this.GetMerged(item, options);
            return item;
        }

        /// <summary>
        /// Fills a caller-supplied Standard instead of creating one.
        /// </summary>
        public void GetMerged(Standard standard, StandardFascadeMergeOptions options)
        {
            this.Merge(standard, StandardFascadeMergeType.Merge, options);
        }

        /// <summary>
        /// Like GetMerged, but uses the Individualize merge type and no options.
        /// </summary>
        public Standard GetIndividual()
        {
            var standard = StandardOperations.CreateStandard(Guid.Empty);
            this.GetIndividual(standard);
            return standard;
        }

        public void GetIndividual(Standard standard)
        {
            this.Merge(standard, StandardFascadeMergeType.Individualize, StandardFascadeMergeOptions.None);
        }

        /// <summary>
        /// Group merge into a caller-supplied Standard. It is internal only.
        /// </summary>
        internal void GetGroup(Standard standard)
        {
            this.Merge(standard, StandardFascadeMergeType.Group, StandardFascadeMergeOptions.None);
        }
        #endregion

        #region FireValues
        /// <summary>
        /// Raised by every OnPropertyChanged, OnPropertyRemoved, OnCollectionRemoved and
        /// OnCollectionChanged path in this class, always before the matching ModelGuard log call.
        /// </summary>
        public event Action<StandardFascade, StandardFascadeChangedArgs> Changed;
        #endregion

        /// <summary>
        /// Runs before the method value changes. Setting ToleranceSettings to null first detaches
        /// the old object through ChangeChild, and only then are its descendant current values
        /// cleared.
        /// </summary>
        internal void OnToleranceMethodeChanging(UserTypeValue value)
        {
            var oldSettings = this.ToleranceSettings;
            this.ToleranceSettings = null;
            oldSettings?.ClearDescendantsWithCurrent();
        }

        internal void OnToleranceMethodeChanged(UserTypeValue value, UserTypeValue oldSubType)
        {
            // When the new value is null or matches no known method, the property's descendant
            // values are cleared and ToleranceMethode itself becomes null. All later uses are
            // null-conditional.
            if (!this.SetToleranceMethode(value, true, oldSubType))
            {
                this.ToleranceMethode?.ClearDescendantsWithCurrent(this);
                this.ToleranceMethode = null;
            }
        }

        /// <summary>
        /// Maps the method Id to a DeltaE settings class; some pairs differ in name, for example
        /// dEKia gives DeltaEHmcKmcSettings and dEFCA gives DeltaEStlaSettings. Returns false for
        /// null or an unknown Id. An unknown Id leaves the existing ToleranceSettings in place, but
        /// EffectSettings still receives the new value.
        /// </summary>
        internal bool SetToleranceMethode(UserTypeValue value, bool makeDefault, UserTypeValue oldSubType = null)
        {
            if (value == null)
            {
                return false;
            }

            DeltaEColorSettings settings = null;

            if (value.Id == ToleranceMethodeEnum.dEStar.Id)
            {
                settings = new DeltaEStarSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEDIN6175.Id)
            {
                settings = new DeltaEDIN6175Settings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEBMW.Id)
            {
                settings = new DeltaEBMWSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEValvivia.Id)
            {
                settings = new DeltaEValviviaSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEGM.Id)
            {
                settings = new DeltaEGMSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEDINmod.Id)
            {
                settings = new DeltaEDINmodSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEKia.Id)
            {
                settings = new DeltaEHmcKmcSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEcmc.Id)
            {
                settings = new DeltaEcmcSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEStar94.Id)
            {
                settings = new DeltaEStar94Settings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dE2000.Id)
            {
                settings = new DeltaE2000Settings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEDaimler.Id)
            {
                settings = new DeltaEDaimlerSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEFord.Id)
            {
                settings = new DeltaEFordSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEComb.Id)
            {
                settings = new DeltaECombSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEFCA.Id)
            {
                settings = new DeltaEStlaSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEBGW.Id)
            {
                settings = new DeltaEBGWSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dESGM.Id)
            {
                settings = new DeltaESGMSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEJLR.Id)
            {
                settings = new DeltaEJLRSettings(this);
            } 
            else if (value.Id == ToleranceMethodeEnum.dE94met.Id)
            {
                settings = new DeltaE94metSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dESAIC.Id)
            {
                settings = new DeltaESAICSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dESBR.Id)
            {
                settings = new DeltaESBRSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dELorvitra.Id)
            {
                settings = new DeltaELorvitraSettings(this);
            }
            else if (value.Id == ToleranceMethodeEnum.dEDIN2019.Id)
            {
                settings = new DeltaEDIN2019Settings(this);
            }

            if (settings != null)
            {
                // makeDefault is true when the user changes the method and false during
                // construction, so only user changes reset the new settings object to its
                // defaults.
                if (makeDefault)
                {
                    settings.MakeDefault();
                }

                this.ToleranceSettings = settings;
            }

            // Runs for every non-null value, including unknown Ids. It is skipped when the BYKmac
            // block did not create EffectSettings.
            this.EffectSettings?.ChangeDefaults(value, makeDefault);
            if (settings != null)
            {
                EffectSettings?.TryActivatedSTotal(settings.dETotal);
            }

            // WeightedBy is reset to 1 only when it already has a current value and the method is
            // not one of the seven listed. For example, switching to dEStar with a current value
            // of 0.5 sets it to 1, while switching to dEGM keeps 0.5.
            if (EffectSettings?.Graininess?.WeightedBy != null && EffectSettings.Graininess.WeightedBy.HasCurrentValue)
            {
                if (value.Id != ToleranceMethodeEnum.dEDINmod.Id
                    && value.Id != ToleranceMethodeEnum.dEGM.Id
                    && value.Id != ToleranceMethodeEnum.dEKia.Id
                    && value.Id != ToleranceMethodeEnum.dEFord.Id
                    && value.Id != ToleranceMethodeEnum.dE94met.Id
                    && value.Id != ToleranceMethodeEnum.dEComb.Id
                    && value.Id != ToleranceMethodeEnum.dEDIN2019.Id)
                {
                    EffectSettings.Graininess.WeightedBy.Value = 1F;
                }
            }


            // The sub-method callback runs only for user changes with a recognised settings
            // object, and it is skipped for dEGM. The previous sub-type is passed so the settings
            // can react to the transition.
            if (value != ToleranceMethodeEnum.dEGM && settings != null && makeDefault)
            {
                settings.OnToleranceSubMethodeChanged(settings.ToleranceSubMethode?.Value, oldSubType);
            }

            return settings != null;
        }

        #region Helper Functions

        /// <summary>
        /// Compares by Id, so a different DeviceFamily instance with the same Id counts as
        /// supported. A null family throws instead of returning false.
        /// </summary>
        internal bool SupportsDeviceFamily(DeviceFamily family)
        {
            if (family == null)
            {
                throw new ArgumentNullException(nameof(family));
            }

            return this.DeviceFamilies.Any(f => f.Id == family.Id);
        }

        /// <summary>
        /// The fascade's own copy of the constructor's families. It is never empty once
        /// construction succeeds.
        /// </summary>
        public List<DeviceFamily> DeviceFamilies { get; }

        /// <summary>
        /// Set only in the first BYKmac block and null otherwise.
        /// </summary>
        public LorvenexMacIndicesSettings LorvenexMacIndicesSettings { get; }

        /// <summary>
        /// For a handled family, returns null when that family's settings or its value settings
        /// were not created. BYKmac, SpectroGuide and Spectro2Profiler are handled; any other
        /// family throws ArgumentOutOfRangeException.
        /// </summary>
        public IValueToleranceGroupFascade GetValueToleranceGroupForDevice(DeviceFamily deviceFamily)
        {
            if (deviceFamily == DeviceFamily.BYKmacFamily)
            {
                return this.ValueSettings?.DefaultToleranceGroup;
            }

            if (deviceFamily == DeviceFamily.SpectroGuideFamily)
            {
                return this.SpectroGuideSettings?.ValueSettings?.DefaultToleranceGroup;
            }

            if (deviceFamily == DeviceFamily.SpectroProfilerFamily)
            {
                return this.Spectro2ProfilerSettings?.ValueSettings?.DefaultToleranceGroup;
            }

            throw new ArgumentOutOfRangeException(nameof(deviceFamily));
        }

        #endregion

        #region overrides

        /// <summary>
        /// Also used by the constructor, which is why settings objects created with this call share
        /// the fascade's root collection.
        /// </summary>
        internal override InheritancePropertyCollection GetPropertyCollection()
        {
            return this.RootCollection;
        }

        internal override IEnumerable<DataValueCollectionBase<DataValueBase>> GetRootCollections()
        {
            // All standards in the cursor chain, for example the group and the standard for a
            // fascade built by GetDefaultFascade.
            return this.Cursor.GetAllStandards();
        }

        internal override DataValueCollectionBase<DataValueBase> GetRootCollection()
        {
            return this.Cursor.CurrentStandard;
        }

        /// <summary>
        /// Raises Changed and logs first, then recalculates dependent values. The four main
        /// tolerance GUIDs recalculate S-factors on ToleranceSettings, and the SpectroGuide and
        /// Spectro2Profiler GUIDs recalculate on those families' own tolerance settings.
        /// </summary>
        internal override void OnPropertyChanged(Guid changedGuid)
        {
            this.Changed?.Invoke(this, new StandardFascadeChangedArgs(this, changedGuid));
            ModelGuard.LogPropertyChanged(changedGuid);

            if (changedGuid == StandardFascadeChangeGuids.ToleranceMethodChanged
                || changedGuid == StandardFascadeChangeGuids.ToleranceSubMethodChanged
                || changedGuid == StandardFascadeChangeGuids.AutoCalcSFactorsChanged
                || changedGuid == StandardFascadeChangeGuids.SFactorPercentageChanged)
            {
                this.ToleranceSettings?.SFactorsSettings?.TryCalcSFactors(true);
            }

            if (changedGuid == StandardFascadeChangeGuids.SpectroGuideToleranceMethodChanged
                || changedGuid == StandardFascadeChangeGuids.SpectroGuideAutoCalcSFactorsChanged)
            {
                this.SpectroGuideSettings?.ToleranceSettings?.SFactorsSettings?.TryCalcSFactors(true);
            }

            if (changedGuid == StandardFascadeChangeGuids.Spectro2ProfilerToleranceMethodChanged
                || changedGuid == StandardFascadeChangeGuids.Spectro2ProfilerAutoCalcSFactorsChanged)
            {
                this.Spectro2ProfilerSettings?.ToleranceSettings?.SFactorsSettings?.TryCalcSFactors(true);
            }

            // A C-factor change recalculates the combination parameters only for dEComb, dE94met
            // and dEDIN2019. With dEStar selected, for example, only the event and the log entry
            // happen.
            if (changedGuid == StandardFascadeChangeGuids.CFactorChanged)
            {
                if (ToleranceMethode?.Value != null
                    && (ToleranceMethode.Value.Id == ToleranceMethodeEnum.dEComb.Id
                      || ToleranceMethode.Value.Id == ToleranceMethodeEnum.dE94met.Id
                       || ToleranceMethode.Value.Id == ToleranceMethodeEnum.dEDIN2019.Id))
                {
                    this.ToleranceSettings?.SFactorsSettings?.ReCalcDeltaCombParameters();
                }
            }
        }

        internal override void OnPropertyChanged(InheritanceProperty property, string propertyName)
        {
            // Uses the cursor's current standard as the root for the event.
            this.OnPropertyChanged(property, propertyName, this.Cursor.CurrentStandard);
        }

        internal override void OnPropertyChanged(InheritanceProperty property, string propertyName, DataValueCollectionBase<DataValueBase> root)
        {
            // The direct cast throws InvalidCastException if the root is not a Standard.
            this.OnPropertyChanged(property, propertyName, (Standard)root);
        }

        internal void OnPropertyChanged(InheritanceProperty property, string propertyName, Standard root)
        {
            // The fascade argument is null when the property has no parent collection.
            this.Changed?.Invoke(this, new StandardFascadeChangedArgs(this, root, property, property.ParentCollection?.Fascade, property.ParentCollection, propertyName));
            ModelGuard.LogPropertyChanged(property, propertyName);
        }

        internal override void OnPropertyChanged(InheritanceFascadeBase item, InheritancePropertyCollection collection, string propertyName)
        {
            // No property is passed here, so the event arguments carry only the item, the
            // collection and the name.
            this.Changed?.Invoke(this, new StandardFascadeChangedArgs(this, this.Cursor.CurrentStandard, null, item, collection, propertyName));
            ModelGuard.LogPropertyChanged(item, collection, propertyName);
        }

        internal override void OnPropertyChanged(InheritanceFascadeBase item, InheritancePropertyCollection collection, string propertyName, object oldValue)
        {
            // The only change event that carries an old value. The Name setter uses this overload.
            this.Changed?.Invoke(this, new StandardFascadeChangedArgs(this, this.Cursor.CurrentStandard, null, item, collection, propertyName, oldValue));
            ModelGuard.LogPropertyChanged(item, collection, propertyName);
        }

        internal override void OnPropertyChanged(InheritanceFascadeBase item, InheritancePropertyCollection collection, InheritanceProperty property, string propertyName)
        {
            // The cursor's current standard is used as the root here.
            this.Changed?.Invoke(this, new StandardFascadeChangedArgs(this, this.Cursor.CurrentStandard, property, item, collection, propertyName));
            ModelGuard.LogPropertyChanged(item, collection, propertyName);
        }

        internal void OnPropertyRemoved(Standard standard, InheritanceFascadeBase item, InheritancePropertyCollection collection, InheritanceProperty property)
        {
            // The property name is null in removal events. The standard comes from the caller or,
            // through the overloads below, from the root or the cursor's current standard.
            this.Changed?.Invoke(this, new StandardFascadeChangedArgs(this, standard, property, item, collection, null));
            ModelGuard.LogPropertyRemoved(standard, item, collection, property);
        }

        internal override void OnPropertyRemoved(DataValueCollectionBase<DataValueBase> root, InheritanceFascadeBase item, InheritancePropertyCollection collection, InheritanceProperty property)
        {
            // The direct cast throws InvalidCastException if the root is not a Standard.
            this.OnPropertyRemoved((Standard)root, item, collection, property);
        }

        internal override void OnPropertyRemoved(InheritanceFascadeBase item, InheritancePropertyCollection collection, InheritanceProperty property)
        {
            // Uses the cursor's current standard as the standard the property was removed from.
            this.OnPropertyRemoved(this.Cursor.CurrentStandard, item, collection, property);
        }


        internal override void OnCollectionRemoved(DataValueCollectionBase<DataValueBase> root, InheritanceFascadeBase item, InheritancePropertyCollection collection)
        {
            // The direct cast throws InvalidCastException if the root is not a Standard.
            this.OnCollectionRemoved((Standard)root, item, collection);
        }

        internal void OnCollectionRemoved(Standard standard, InheritanceFascadeBase item, InheritancePropertyCollection collection)
        {
            // Both the property and the property name are null, so listeners can tell a collection
            // removal apart from a property removal.
            this.Changed?.Invoke(this, new StandardFascadeChangedArgs(this, standard, null, item, collection, null));
            ModelGuard.LogCollectionRemoved(standard, item, collection);
        }

        internal override void OnCollectionChanged(InheritanceFascadeBase item, InheritancePropertyCollection collection)
        {
            // Uses the cursor's current standard, with no property and no name.
            this.Changed?.Invoke(this, new StandardFascadeChangedArgs(this, this.Cursor.CurrentStandard, null, item, collection, null));
            ModelGuard.LogCollectionChanged(collection);
        }

        internal override IEnumerable<DataValueCollectionBase<DataValueBase>> GetAncestorWithCurrent()
        {
            return this.Cursor.AncestorWithCurrent;
        }

        internal override IEnumerable<DataValueCollectionBase<DataValueBase>> GetAncestorWithCurrent(DataValueCollectionBase<DataValueBase> current)
        {
            // The direct cast throws InvalidCastException if the collection is not a Standard.
            return this.Cursor.GetAncestorsWithCurrent((Standard)current);
        }

        internal override IEnumerable<DataValueCollectionBase<DataValueBase>> GetDescendantsWithCurrent()
        {
            return this.Cursor.DescendantsWithCurrent;
        }

        internal override IEnumerable<DataValueCollectionBase<DataValueBase>> GetAncestor()
        {
            return this.Cursor.Ancestor;
        }

        /// <summary>
        /// Fixed at construction. It decides whether the Password property may be changed.
        /// </summary>
        public StandardFascadeType StandardFascadeType { get; }

        /// <summary>
        /// Fixed at construction. It controls whether ValueSettings and the per-family value
        /// settings are created.
        /// </summary>
        public bool SupportsValueSettings { get; }

        #endregion
    }
}
