/*
 * Defines the standard settings for a device family as inheritable properties, stored in a
 * Standard collection attached below the parent family's collection. Seventeen of them, from
 * SpinSpexSelection to LabColorSystem, are tied to MeasureMode. Switching to AbsoluteMode makes
 * each of them, and every scale-settings child, default on this object; any other mode removes
 * their current values. The same seventeen properties and all scale-settings children are also
 * refused by the OnCanMakeDefault overrides.
 */
using Lorvenex.Data.Common;
using Lorvenex.Properties;
using System;
using System.Linq;

namespace Lorvenex.Data.Model.Organizers
{
    /// <summary>
    /// Standard settings for one device family, a child of the family settings object passed to the
    /// constructor.
    /// </summary>
    public class OrganizerSpectroGuideDeviceFamilyStandard : InheritanceFascadeBase
    {
        /// <summary>
        /// Defaults to DifferenceMode; each change to it resets or clears the dependent properties
        /// in OnInheritancePropertyChanged.
        /// </summary>
        public InheritancePropertyEnum MeasureMode { get; }


        /// <summary>
        /// Defaults to false; unlike most properties here it is constructed with this object as an
        /// extra first argument, as is Is45To0Standard.
        /// </summary>
        public InheritancePropertyBool Interrupt { get; }


        public InheritancePropertyBool InputId { get; }


        public InheritancePropertyBool InputComment { get; }


        /// <summary>
        /// Defaults to true, as does CameraPreview.
        /// </summary>
        public InheritancePropertyBool TestSerieProtected { get; }


        public InheritancePropertyBool CameraPreview { get; }


        public InheritancePropertyEnum SpinSpexSelection { get; }


        /// <summary>
        /// IllObs1 defaults to D65_10, while IllObs2 and IllObs3 default to null.
        /// </summary>
        public InheritancePropertyEnum IllObs1 { get; }


        public InheritancePropertyEnum IllObs2 { get; }


        public InheritancePropertyEnum IllObs3 { get; }


        public InheritancePropertyBool Is45To0Standard { get; }


        /// <summary>
        /// FluoroLimitControl defaults to true and FluoroLimit to 0.33.
        /// </summary>
        public InheritancePropertyBool FluoroLimitControl { get; }


        public InheritancePropertyFloat FluoroLimit { get; }


        /// <summary>
        /// StatisticDisplay1 defaults to Average; the other two displays default to null.
        /// </summary>
        public InheritancePropertyEnum StatisticDisplay1 { get; }


        public InheritancePropertyEnum StatisticDisplay2 { get; }


        public InheritancePropertyEnum StatisticDisplay3 { get; }


        /// <summary>
        /// The four colour-space flags Lab, Lch, XYZ and xyY all default to true.
        /// </summary>
        public InheritancePropertyBool Lab { get; }


        public InheritancePropertyBool Lch { get; }


        public InheritancePropertyBool XYZ { get; }


        public InheritancePropertyBool xyY { get; }


        /// <summary>
        /// Spectral Match Curve
        /// </summary>
        public InheritancePropertyBool SMC { get; }


        /// <summary>
        /// Defaults to 0.25.
        /// </summary>
        public InheritancePropertyFloat StdError { get; }


        /// <summary>
        /// Defaults to LabChStar.
        /// </summary>
        public InheritancePropertyEnum LabColorSystem { get; }


        /// <summary>
        /// Created first in the constructor because every property below is added to it; its parent
        /// is the family's collection.
        /// </summary>
        public InheritancePropertyCollection PropertyCollection { get; protected set; }


        public OrganizerSpectroGuideDeviceFamilyStandard(OrganizerFascade root, OrganizerSpectroGuideDeviceFamilySettings parent)
            : base(parent)
        {
            // IsCollection and CreateCollection let the collection recognise and create the
            // Standard that stores these values.
            this.PropertyCollection = AddCollection(new InheritancePropertyCollection(root, parent.PropertyCollection, new PropertyCollectionIdentifier(this.IsCollection, this.CreateCollection, NumberRangeResources.OrganizerBYKmacDeviceFamilyStandard_Description), this));

            this.MeasureMode = AddProp(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardMeasureMode), MeasureModeEnum.Instance, MeasureModeEnum.DifferenceMode));
            this.Interrupt = AddProp(new InheritancePropertyBool(this, PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInterrupt), false));
            this.InputId = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInputId), false));
            this.InputComment = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInputComment), false));
            this.TestSerieProtected = AddProp(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedTestSerieProtected), true));
            this.CameraPreview = AddProp(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedSpectroGuideCameraPreview), true));
            this.StatisticDisplay1 = AddProp(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardStatisticDisplay), StatisticEnum.Instance, StatisticEnum.Average));
            this.StatisticDisplay2 = AddProp(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdditionalStatisticDisplay2), StatisticEnum.Instance, null));
            this.StatisticDisplay3 = AddProp(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdditionalStatisticDisplay3), StatisticEnum.Instance, null));
            this.IllObs1 = AddProp(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTrippleIllObs1), IllObsEnum.Instance, IllObsEnum.D65_10));
            this.IllObs2 = AddProp(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTrippleIllObs2), IllObsEnum.Instance, null));
            this.IllObs3 = AddProp(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTrippleIllObs3), IllObsEnum.Instance, null));
            this.Is45To0Standard = AddProp(new InheritancePropertyBool(this, this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_Is45To0Standard), false));
            this.SpinSpexSelection = AddProp(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_SpinSpexSelection), SpinSpexEnum.Instance, SpinSpexEnum.Instance.Default));
            this.FluoroLimitControl = AddProp(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardFluoroLimitControl), true));
            this.FluoroLimit = AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardFluoroLimit), 0.33f));
            this.Lab = AddProp(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceLab), true));
            this.Lch = AddProp(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceLch), true));
            this.XYZ = AddProp(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceXyz), true));
            this.xyY = AddProp(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceXyy), true));
            this.SMC = AddProp(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardSMC), false));
            this.StdError = AddProp(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedStdError), 0.25f));
            this.LabColorSystem = AddProp(new InheritancePropertyEnum(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedSpectroGuideLabColorSystem), LabColorSystemEnum.Instance, LabColorSystemEnum.LabChStar));
        }


        /// <summary>
        /// Gives the base check a veto first, then refuses make-default for the properties governed
        /// by MeasureMode; every other property follows the base result.
        /// </summary>
        protected override bool OnCanMakeDefault(InheritanceProperty property)
        {
            if (!base.OnCanMakeDefault(property))
            {
                return false;
            }

            // These are the same seventeen properties that OnInheritancePropertyChanged resets or
            // clears on a MeasureMode change.
            if (property == SpinSpexSelection ||
                property == IllObs1 ||
           property == IllObs2 ||
                property == IllObs3 ||
                property == Is45To0Standard ||
                property == FluoroLimitControl ||
                property == FluoroLimit ||
                property == StatisticDisplay1 ||
                property == StatisticDisplay2 ||
                property == StatisticDisplay3 ||
                property == Lab ||
                property == Lch ||
                property == XYZ ||
                property == xyY ||
                property == SMC ||
                property == StdError ||
                property == LabColorSystem)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Scale-settings children are refused in addition to whatever the base refuses.
        /// </summary>
        protected override bool OnCanMakeDefault(InheritanceFascadeBase child)
        {
            if (!base.OnCanMakeDefault(child)) return false;

            if (Children.OfType<ScaleSettingsFascade>().Contains(child)) return false;

            return true;
        }

        /// <summary>
        /// Base handling runs first; after that, only a MeasureMode change triggers anything here.
        /// </summary>
        internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
        {
            base.OnInheritancePropertyChanged(property, propertyName);

            if (property == MeasureMode)
            {
                // AbsoluteMode makes each dependent property default on this object; any other
                // value, DifferenceMode included, takes the else branch.
                if (MeasureMode.Value == MeasureModeEnum.AbsoluteMode)
                {
                    SpinSpexSelection.MakeDefault(this);
                    IllObs1.MakeDefault(this);
                    IllObs2.MakeDefault(this);
                    IllObs3.MakeDefault(this);
                    Is45To0Standard.MakeDefault(this);
                    FluoroLimitControl.MakeDefault(this);
                    FluoroLimit.MakeDefault(this);
                    StatisticDisplay1.MakeDefault(this);
                    StatisticDisplay2.MakeDefault(this);
                    StatisticDisplay3.MakeDefault(this);
                    Lab.MakeDefault(this);
                    Lch.MakeDefault(this);
                    XYZ.MakeDefault(this);
                    xyY.MakeDefault(this);
                    SMC.MakeDefault(this);
                    StdError.MakeDefault(this);
                    LabColorSystem.MakeDefault(this);
                    // Scale-settings children are made default too, so they follow the mode the
                    // same way the properties do.
                    this.Children.OfType<ScaleSettingsFascade>().ForEach(i => i.MakeDefault());
                }
                else
                {
                    // Leaving absolute mode removes this object's current value from each
                    // dependent property and each scale-settings child.
                    SpinSpexSelection.ClearCurrent();
                    IllObs1.ClearCurrent();
                    IllObs2.ClearCurrent();
                    IllObs3.ClearCurrent();
                    Is45To0Standard.ClearCurrent();
                    FluoroLimitControl.ClearCurrent();
                    FluoroLimit.ClearCurrent();
                    StatisticDisplay1.ClearCurrent();
                    StatisticDisplay2.ClearCurrent();
                    StatisticDisplay3.ClearCurrent();
                    Lab.ClearCurrent();
                    Lch.ClearCurrent();
                    XYZ.ClearCurrent();
                    xyY.ClearCurrent();
                    SMC.ClearCurrent();
                    StdError.ClearCurrent();
                    LabColorSystem.ClearCurrent();
                    this.Children.OfType<ScaleSettingsFascade>().ForEach(i => i.ClearCurrent());
                }
            }
        }

        /// <summary>
        /// Recognises a collection as this object's storage only when it is a Standard.
        /// </summary>
        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection)
        {
            return collection is Standard;
        }


        /// <summary>
        /// Creates a fresh Standard through StandardOperations; the identifier argument is not
        /// used.
        /// </summary>
        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
        {
            return StandardOperations.CreateStandard();
        }
    }
}
