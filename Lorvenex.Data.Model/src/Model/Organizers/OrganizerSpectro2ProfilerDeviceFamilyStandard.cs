/*
 * Family-wide measurement standard for the Spectro2 profiler. It holds twenty-three inheritable
 * properties in its own property collection, which is chained to the parent family's collection.
 * The measure mode drives the rest: whenever MeasureMode changes to AbsoluteMode, seventeen
 * display and evaluation properties and all ScaleSettingsFascade children are made default. Any
 * other mode clears their current values instead. Those same seventeen properties, and the scale
 * children, are refused when something else asks to make them default, so only the mode switch
 * handles them.
 */
using Lorvenex.Properties;
using System;
using System.Linq;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerSpectro2ProfilerDeviceFamilyStandard : InheritanceFascadeBase
    {
        public InheritancePropertyEnum MeasureMode { get; }

        public InheritancePropertyBool Interrupt { get; }

        public InheritancePropertyBool InputId { get; }

        public InheritancePropertyBool InputComment { get; }

        public InheritancePropertyBool TestSerieProtected { get; }

        public InheritancePropertyBool CameraPreview { get; }

        public InheritancePropertyEnum SpinSpexSelection { get; }

        public InheritancePropertyEnum IllObs1 { get; }

        public InheritancePropertyEnum IllObs2 { get; }

        public InheritancePropertyEnum IllObs3 { get; }

        public InheritancePropertyBool Is45To0Standard { get; }

        public InheritancePropertyBool FluoroLimitControl { get; }

        public InheritancePropertyFloat FluoroLimit { get; }

        public InheritancePropertyEnum StatisticDisplay1 { get; }

        public InheritancePropertyEnum StatisticDisplay2 { get; }

        public InheritancePropertyEnum StatisticDisplay3 { get; }

        public InheritancePropertyBool Lab { get; }

        public InheritancePropertyBool Lch { get; }

        public InheritancePropertyBool XYZ { get; }

        public InheritancePropertyBool xyY { get; }

        public InheritancePropertyBool SMC { get; }

        public InheritancePropertyFloat StdError { get; }

        public InheritancePropertyEnum LabColorSystem { get; }

        /// <summary>
        /// Every property below is created on this collection, so it must be assigned before any
        /// AddProp call.
        /// </summary>
        public InheritancePropertyCollection PropertyCollection { get; protected set; }

        public OrganizerSpectro2ProfilerDeviceFamilyStandard(
          OrganizerFascade root,
          OrganizerSpectro2ProfilerDeviceFamilySettings parent)
          : base(parent)
        {
            // The identifier bundles two callbacks, IsCollection and CreateCollection, which
            // recognise and create the backing Standard data collection, together with a
            // description resource.
            this.PropertyCollection = this.AddCollection(new InheritancePropertyCollection(root, parent.PropertyCollection, new PropertyCollectionIdentifier(new Func<DataValueCollectionBase<DataValueBase>, bool>(this.IsCollection), new Func<PropertyCollectionIdentifier, DataValueCollectionBase<DataValueBase>>(this.CreateCollection), NumberRangeResources.OrganizerBYKmacDeviceFamilyStandard_Description), this));
            // Starts in DifferenceMode. Changes to this property trigger
            // OnInheritancePropertyChanged below.
            this.MeasureMode = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardMeasureMode), MeasureModeEnum.Instance, MeasureModeEnum.DifferenceMode));
            // Interrupt and Is45To0Standard are the only properties here whose constructor also
            // receives this object as its first argument.
            this.Interrupt = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(this, this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInterrupt), false));
            this.InputId = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInputId), false));
            this.InputComment = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInputComment), false));
            this.TestSerieProtected = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedTestSerieProtected), true));
            this.CameraPreview = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedSpectroGuideCameraPreview), true));
            // Only the first statistic display has a default (Average). Displays 2 and 3 default
            // to null.
            this.StatisticDisplay1 = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardStatisticDisplay), StatisticEnum.Instance, StatisticEnum.Average));
            this.StatisticDisplay2 = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdditionalStatisticDisplay2), StatisticEnum.Instance, null));
            this.StatisticDisplay3 = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdditionalStatisticDisplay3), StatisticEnum.Instance, null));
            // The first illuminant/observer slot defaults to D65_10, and slots 2 and 3 default to
            // null, in the same way as the statistic displays.
            this.IllObs1 = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTrippleIllObs1), IllObsEnum.Instance, IllObsEnum.D65_10));
            this.IllObs2 = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTrippleIllObs2), IllObsEnum.Instance, null));
            this.IllObs3 = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardTrippleIllObs3), IllObsEnum.Instance, null));
            this.Is45To0Standard = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(this, this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_Is45To0Standard), false));
            this.SpinSpexSelection = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_SpinSpexSelection), SpinSpexEnum.Instance, SpinSpexEnum.Instance.Default));
            this.FluoroLimitControl = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardFluoroLimitControl), true));
            // The fluorescence limit defaults to 0.33, and its control flag defaults to on.
            this.FluoroLimit = this.AddProp<InheritancePropertyFloat>(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardFluoroLimit), 0.33f));
            // Lab, Lch, XYZ and xyY are shown by default. SMC is off.
            this.Lab = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceLab), true));
            this.Lch = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceLch), true));
            this.XYZ = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceXyz), true));
            this.xyY = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorSpaceXyy), true));
            this.SMC = this.AddProp<InheritancePropertyBool>(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardSMC), false));
            // The standard error defaults to 0.25.
            this.StdError = this.AddProp<InheritancePropertyFloat>(new InheritancePropertyFloat(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedStdError), 0.25f));
            this.LabColorSystem = this.AddProp<InheritancePropertyEnum>(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedSpectroGuideLabColorSystem), LabColorSystemEnum.Instance, LabColorSystemEnum.LabChStar));
        }

        /// <summary>
        /// The base rule is checked first, so a refusal there always wins. After that, the
        /// seventeen mode-controlled properties are refused. That leaves only MeasureMode,
        /// Interrupt, InputId, InputComment, TestSerieProtected and CameraPreview, which can be
        /// made default when the base allows it.
        /// </summary>
        protected override bool OnCanMakeDefault(InheritanceProperty property)
        {
            if (!base.OnCanMakeDefault(property))
                return false;
            // This list must match the properties handled in OnInheritancePropertyChanged. A
            // property added there but not here could also be made default from outside.
            if (property == this.SpinSpexSelection || property == this.IllObs1 || (property == this.IllObs2 || property == this.IllObs3) || (property == this.Is45To0Standard || property == this.FluoroLimitControl || (property == this.FluoroLimit || property == this.StatisticDisplay1)) || (property == this.StatisticDisplay2 || property == this.StatisticDisplay3 || (property == this.Lab || property == this.Lch) || (property == this.XYZ || property == this.xyY)) || (property == this.SMC || property == this.StdError || property == this.LabColorSystem))
                return false;
            return true;
        }

        protected override bool OnCanMakeDefault(InheritanceFascadeBase child)
        {
            // Any child that is one of this object's ScaleSettingsFascade children is refused,
            // even if the base would allow it.
            if (!base.OnCanMakeDefault(child) || this.Children.OfType<ScaleSettingsFascade>().Contains<InheritanceFascadeBase>(child))
                return false;
            return true;
        }

        internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
        {
            // The base handler always runs first. After that, only a change to MeasureMode causes
            // the cascade below.
            base.OnInheritancePropertyChanged(property, propertyName);
            if (property != this.MeasureMode)
                return;
            // Example: switching from DifferenceMode to AbsoluteMode calls MakeDefault on all
            // seventeen properties and then on every scale child. Switching back to DifferenceMode
            // calls ClearCurrent on the same set.
            if (this.MeasureMode.Value == MeasureModeEnum.AbsoluteMode)
            {
                // Each call passes this object, unlike the parameterless MakeDefault used on the
                // scale children.
                this.SpinSpexSelection.MakeDefault(this);
                this.IllObs1.MakeDefault(this);
                this.IllObs2.MakeDefault(this);
                this.IllObs3.MakeDefault(this);
                this.Is45To0Standard.MakeDefault(this);
                this.FluoroLimitControl.MakeDefault(this);
                this.FluoroLimit.MakeDefault(this);
                this.StatisticDisplay1.MakeDefault(this);
                this.StatisticDisplay2.MakeDefault(this);
                this.StatisticDisplay3.MakeDefault(this);
                this.Lab.MakeDefault(this);
                this.Lch.MakeDefault(this);
                this.XYZ.MakeDefault(this);
                this.xyY.MakeDefault(this);
                this.SMC.MakeDefault(this);
                this.StdError.MakeDefault(this);
                this.LabColorSystem.MakeDefault(this);
                // ForEach here is an extension on the enumerable, because it works on the result
                // of OfType.
                this.Children.OfType<ScaleSettingsFascade>().ForEach<ScaleSettingsFascade>(i => i.MakeDefault());
            }
            else
            {
                // Any value other than AbsoluteMode, including the default DifferenceMode, takes
                // this branch.
                this.SpinSpexSelection.ClearCurrent();
                this.IllObs1.ClearCurrent();
                this.IllObs2.ClearCurrent();
                this.IllObs3.ClearCurrent();
                this.Is45To0Standard.ClearCurrent();
                this.FluoroLimitControl.ClearCurrent();
                this.FluoroLimit.ClearCurrent();
                this.StatisticDisplay1.ClearCurrent();
                this.StatisticDisplay2.ClearCurrent();
                this.StatisticDisplay3.ClearCurrent();
                this.Lab.ClearCurrent();
                this.Lch.ClearCurrent();
                this.XYZ.ClearCurrent();
                this.xyY.ClearCurrent();
                this.SMC.ClearCurrent();
                this.StdError.ClearCurrent();
                this.LabColorSystem.ClearCurrent();
                // The scale children are cleared after the properties, in the same order as the
                // AbsoluteMode branch.
                this.Children.OfType<ScaleSettingsFascade>().ForEach<ScaleSettingsFascade>(i => i.ClearCurrent());
            }
        }

        /// <summary>
        /// Recognises a data collection by its type alone: only a Standard matches.
        /// </summary>
        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection)
        {
            return collection is Standard;
        }

        private DataValueCollectionBase<DataValueBase> CreateCollection(
          PropertyCollectionIdentifier identifier)
        {
            // The identifier argument is ignored, so a new standard is created the same way every
            // time.
            return StandardOperations.CreateStandard();
        }
    }
}
