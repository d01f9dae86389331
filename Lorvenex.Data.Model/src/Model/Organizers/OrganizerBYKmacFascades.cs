/*
 * Extends the generic organizer check-zone and device-family settings with BYK-mac specific
 * properties, defaults and cross-zone links. Each fascade registers inheritance properties in a
 * property collection under its parent's, so values can be set locally or inherited. A check zone
 * may point at a sibling zone through a stored Guid that is resolved against the parent family's
 * CheckZones, and the family clears those links when a zone is removed. The family standard ties a
 * group of advanced properties and the per-angle scale settings to MeasureMode. Absolute mode
 * forces them to defaults, and any other mode clears their local values.
 */
using System.Linq;
using Lorvenex.Data.Model.LorvenexMac;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model.Organizers
{
    /// <summary>
    /// Check-zone settings that add a panel-match link to another zone of the same device family,
    /// plus a BYK-mac standard child.
    /// </summary>
    public class OrganizerBYKmacCheckZoneSettings : OrganizerCheckZoneSettings
    {
        /// <summary>
        /// Holds the linked zone's CheckZoneSettings.Guid rather than the zone object; PanelMatch
        /// turns it back into a zone on every read. Guid.Empty is the default and means no link.
        /// </summary>
        protected InheritancePropertyGuid PanelMatchIntern { get; private set; }

        public OrganizerBYKmacCheckZoneStandard Standard { get; private set; }

        public OrganizerBYKmacCheckZoneSettings(OrganizerFascade root, OrganizerBYKmacDeviceFamilySettings parent) : this(root, parent, null)
        {
        }

        /// <summary>
        /// The settings argument may be null, as the two-argument constructor passes it. The
        /// property is registered before Standard is created, so the standard child is added after
        /// the zone's own property.
        /// </summary>
        public OrganizerBYKmacCheckZoneSettings(OrganizerFascade root, OrganizerBYKmacDeviceFamilySettings parent, CheckZoneSettings settings) :
            base(root, parent, settings, 0)
        {
            PanelMatchIntern = AddProp(new InheritancePropertyGuid(PropertyCollection, new PropertyIdentifier(NumberRange.Id_CheckZonePanelMatch), System.Guid.Empty));

            Standard = Add(new OrganizerBYKmacCheckZoneStandard(root, this));
        }

        /// <summary>
        /// Resolves the stored Guid by searching the parent family's CheckZones on each get, so a
        /// link to a zone that is no longer listed reads as null.
        /// </summary>
        public OrganizerBYKmacCheckZoneSettings PanelMatch
        {
            get
            {
                var fascade = Parent as OrganizerBYKmacDeviceFamilySettings;
                // Returns null in three cases: the parent is not a BYK-mac family, no local value
                // is set, or the value is Guid.Empty.
                if (fascade == null || !PanelMatchIntern.HasCurrentValue || PanelMatchIntern.Value == System.Guid.Empty) return null;
                return fascade.CheckZones.FirstOrDefault(c => c.CheckZoneSettings.Guid == PanelMatchIntern.Value);
            }
            set
            {
                // Null clears the local value instead of writing Guid.Empty, so the getter's
                // HasCurrentValue check returns null.
                if (value == null) PanelMatchIntern.ClearCurrent();
                else PanelMatchIntern.Value = value.CheckZoneSettings.Guid;

                RaisePropertyChanged(() => PanelMatch);
            }
        }

        /// <summary>
        /// The panel-match link is never offered for make-default. Every other property follows the
        /// base rule.
        /// </summary>
        protected override bool OnCanMakeDefault(InheritanceProperty property)
        {
            if (property == PanelMatchIntern) return false;

            return base.OnCanMakeDefault(property);
        }
    }

    /// <summary>
    /// Per-zone BYK-mac standard values, registered in the collection of the zone settings passed
    /// as parent.
    /// </summary>
    public class OrganizerBYKmacCheckZoneStandard : OrganizerCheckZoneStandard
    {
        public InheritancePropertyEnum Curvature { get; private set; }

        public InheritancePropertyInt32 CountMeasure { get; private set; }

        public OrganizerBYKmacCheckZoneStandard(OrganizerFascade root, OrganizerBYKmacCheckZoneSettings parent) : base(root, parent)
        {
            Curvature = AddProp(new InheritancePropertyEnum(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardCurvature), CurvatureEnum.Instance, CurvatureEnum.Low));
            // Defaults to 3 when no value is set or inherited.
            CountMeasure = AddProp(new InheritancePropertyInt32(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardCount_measure), 3));
        }
    }

    /// <summary>
    /// BYK-mac device family whose check zones are OrganizerBYKmacCheckZoneSettings and whose
    /// standard is OrganizerBYKmacDeviceFamilyStandard.
    /// </summary>
    public class OrganizerBYKmacDeviceFamilySettings : OrganizerDeviceFamilySettings<OrganizerBYKmacCheckZoneSettings, OrganizerBYKmacDeviceFamilyStandard>
    {
        public OrganizerBYKmacDeviceFamilySettings(OrganizerFascade root, OrganizerDevices parent, DeviceFamily family) : base(root, parent, family)
        {
            Standard = Add(new OrganizerBYKmacDeviceFamilyStandard(root, this));
        }

        /// <summary>
        /// Factory used by the base class to wrap each CheckZoneSettings in the BYK-mac zone type.
        /// </summary>
        protected override OrganizerBYKmacCheckZoneSettings CreateCheckZoneSetting(CheckZoneSettings settings)
        {
            return new OrganizerBYKmacCheckZoneSettings(Root, this, settings);
        }

        /// <summary>
        /// After the base handling runs, every zone whose PanelMatch resolves to the zone being
        /// removed has its link cleared. This stops a stored Guid from pointing at a zone that is
        /// gone. Clearing goes through the PanelMatch setter, so each affected zone raises its own
        /// change notification.
        /// </summary>
        protected override void OnCheckZoneRemoving(OrganizerBYKmacCheckZoneSettings item)
        {
            base.OnCheckZoneRemoving(item);

            CheckZones.Where(z => z.PanelMatch == item).ForEach(z =>
            {
                z.PanelMatch = null;
            });
        }
    }

    /// <summary>
    /// Family-level BYK-mac standard values, held in their own property collection beneath the
    /// family's collection.
    /// </summary>
    public class OrganizerBYKmacDeviceFamilyStandard : InheritanceFascadeBase
    {
        public InheritancePropertyEnum MeasureMode { get; private set; }

        public InheritancePropertyBool Interrupt { get; private set; }

        public InheritancePropertyBool InputId { get; private set; }

        public InheritancePropertyBool InputComment { get; private set; }

        public InheritancePropertyBool TestSerieProtected { get; private set; }

        public InheritancePropertyBool TemperatureControl { get; private set; }

        public InheritancePropertyEnum TemperatureControlMin { get; private set; }

        public InheritancePropertyEnum TemperatureControlMax { get; private set; }

        public InheritancePropertyBool SMC { get; private set; }

        public InheritancePropertyEnum IllObs { get; private set; }

        public InheritancePropertyEnum StatisticDisplay { get; private set; }

        public InheritancePropertyFloat StdError { get; private set; }
        
        public ScaleSettingsFascade AngleMinus15 { get; private set; }

        public ScaleSettingsFascade Angle15 { get; private set; }

        public ScaleSettingsFascade Angle25 { get; private set; }

        public ScaleSettingsFascade Angle45 { get; private set; }

        public ScaleSettingsFascade Angle75 { get; private set; }

        public ScaleSettingsFascade Angle110 { get; private set; }

        public InheritancePropertyCollection PropertyCollection
        {
            get;
            protected set;
        }

        public OrganizerBYKmacDeviceFamilyStandard(OrganizerFascade root, OrganizerBYKmacDeviceFamilySettings parent) : base(parent)
        {
            // The collection is identified as any Standard data collection, and a new one is built
            // with StandardOperations.CreateStandard when needed. PropertyCollection must be
            // assigned before the AddProp calls below, because each property is created against
            // it.
            PropertyCollection = AddCollection(new InheritancePropertyCollection(root, parent.PropertyCollection, 
                new PropertyCollectionIdentifier(IsCollection, CreateCollection, NumberRangeResources.OrganizerBYKmacDeviceFamilyStandard_Description), this));

            MeasureMode = AddProp(new InheritancePropertyEnum(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardMeasureMode), MeasureModeEnum.Instance, MeasureModeEnum.DifferenceMode));
            Interrupt = AddProp(new InheritancePropertyBool(this, PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInterrupt), false));
            InputId = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInputId), false));
            InputComment = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInputComment), false));
            TestSerieProtected = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedTestSerieProtected), true));
            
            SMC = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardSMC), false));
            IllObs = AddProp(new InheritancePropertyEnum(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardIllObs), IllObsEnum.Instance, IllObsEnum.D65_10));
            StatisticDisplay = AddProp(new InheritancePropertyEnum(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardStatisticDisplay), StatisticEnum.Instance, StatisticEnum.Average));

            TemperatureControl = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTempControl), false));
            TemperatureControlMin = AddProp(new InheritancePropertyEnum(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTempAlarm_Min), TemperatureEnum.Instance, TemperatureEnum.Temp10C_50F));
            TemperatureControlMax = AddProp(new InheritancePropertyEnum(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTempAlarm_Max), TemperatureEnum.Instance, TemperatureEnum.Temp35C_95F));

            StdError = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedStdError), 0.25f));

            // One scale-settings child per measuring angle, keyed by the identifier that
            // DeltaEColorParameterSet derives from the angle. These children are the ones
            // MeasureMode resets or clears together.
            AngleMinus15 = Add(new ScaleSettingsFascade(root, this, PropertyCollection, DeltaEColorParameterSet.CreateIdentifierFromAngle(-15), true));
            Angle15 = Add(new ScaleSettingsFascade(root, this, PropertyCollection, DeltaEColorParameterSet.CreateIdentifierFromAngle(15), true));
            Angle25 = Add(new ScaleSettingsFascade(root, this, PropertyCollection, DeltaEColorParameterSet.CreateIdentifierFromAngle(25), true));
            Angle45 = Add(new ScaleSettingsFascade(root, this, PropertyCollection, DeltaEColorParameterSet.CreateIdentifierFromAngle(45), true));
            Angle75 = Add(new ScaleSettingsFascade(root, this, PropertyCollection, DeltaEColorParameterSet.CreateIdentifierFromAngle(75), true));
            Angle110 = Add(new ScaleSettingsFascade(root, this, PropertyCollection, DeltaEColorParameterSet.CreateIdentifierFromAngle(110), true));

        }
        
        /// <summary>
        /// The base rule runs first and can refuse any property. On top of that, the seven
        /// properties that MeasureMode drives are never offered for make-default. This is the same
        /// set the change handler resets.
        /// </summary>
        protected override bool OnCanMakeDefault(InheritanceProperty property)
        {
            if (!base.OnCanMakeDefault(property)) return false;

            if (property == SMC || property == IllObs || property == StatisticDisplay || 
                property == TemperatureControl || property == TemperatureControlMin || property == TemperatureControlMax ||
                property == StdError)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Scale-settings children are refused for make-default in the same way, since the
        /// MeasureMode handler manages them.
        /// </summary>
        protected override bool OnCanMakeDefault(InheritanceFascadeBase child)
        {
            if (!base.OnCanMakeDefault(child)) return false;

            if (Children.OfType<ScaleSettingsFascade>().Contains(child)) return false;

            return true;
        }

        /// <summary>
        /// Reacts only to MeasureMode changes, after the base handling. For example, switching
        /// MeasureMode to AbsoluteMode calls MakeDefault(this) on SMC, IllObs, StatisticDisplay,
        /// the three temperature properties and StdError, and calls MakeDefault on each angle
        /// child. Switching to any other mode, such as DifferenceMode, instead clears their local
        /// values with ClearCurrent.
        /// </summary>
        internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
        {
            base.OnInheritancePropertyChanged(property, propertyName);

            if (property == MeasureMode)
            {
                if (MeasureMode.Value == MeasureModeEnum.AbsoluteMode)
                {
                    SMC.MakeDefault(this);
                    IllObs.MakeDefault(this);
                    StatisticDisplay.MakeDefault(this);

                    TemperatureControl.MakeDefault(this);
                    TemperatureControlMax.MakeDefault(this);
                    TemperatureControlMin.MakeDefault(this);

                    StdError.MakeDefault(this);

                    Children.OfType<ScaleSettingsFascade>().ForEach(i =>
                    {
                        i.MakeDefault();
                    });
                }
                else
                {
                    SMC.ClearCurrent();
                    IllObs.ClearCurrent();
                    StatisticDisplay.ClearCurrent();
                    
                    TemperatureControl.ClearCurrent();
                    TemperatureControlMax.ClearCurrent();
                    TemperatureControlMin.ClearCurrent();

                    StdError.ClearCurrent();

                    Children.OfType<ScaleSettingsFascade>().ForEach(i =>
                    {
                        i.ClearCurrent();
                    });
                }
            }
        }

        /// <summary>
        /// Used by the collection identifier to recognise the matching data collection: any
        /// Standard qualifies.
        /// </summary>
        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection)
        {
            return collection is Standard;
        }

        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
        {
            return StandardOperations.CreateStandard();
        }
    }
}
