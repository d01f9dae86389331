/*
 * Holds the WaveScan tolerance settings as a tree of scale-setting children. A constructor flag
 * picks one of two disjoint sets of children. The standard set adds measurement and display
 * properties plus many scales; the T set adds only W1–W4, F, G, MH and MT. Every property that
 * belongs to the unchosen set stays null. The activation hooks keep dependent scales together: MxW
 * and MxA move as a pair, and XW2 and XA2 pull MxW and MxA in when activated. GetToleranceLimit
 * finds a tolerance by device scale parameter and tolerance group.
 */
namespace Lorvenex.Data.Model.WaveScan
{
    using Common;
    using System.Linq;

    public class WaveScanSettings : ToleranceSettingsFascade
    {
        #region Public Properties

        /// <summary>
        /// Longwave through XA2, except W1–MT, are created only when isWaveScanTSettings is false;
        /// otherwise they are null.
        /// </summary>
        public WaveScanScaleSettings Longwave { get; }

        public WaveScanScaleSettings Shortwave { get; }

        public WaveScanScaleSettings Balance { get; }

        public WaveScanScaleSettings Dorigon { get; }

        public WaveScanScaleSettings DorigonLORVENEX { get; }

        public WaveScanScaleSettings Dullness { get; }

        public WaveScanScaleSettings Wa { get; }

        public WaveScanScaleSettings Wb { get; }

        public WaveScanScaleSettings Wc { get; }

        public WaveScanScaleSettings Wd { get; }

        public WaveScanScaleSettings We { get; }

        public WaveScanScaleSettings ChryslerGlossDCA { get; }

        public WaveScanScaleSettings ChryslerDoriDCA { get; }

        public WaveScanScaleSettings ChryslerOrangePeelDCA { get; }

        public WaveScanScaleSettings ChryslerOverAllDCA { get; }

        public WaveScanScaleSettings FordLuster { get; }

        public WaveScanScaleSettings FordSharpness { get; }

        public WaveScanScaleSettings FordOrangePeel { get; }

        public WaveScanScaleSettings FordComp { get; }

        public WaveScanScaleSettings GMDOI { get; }

        public WaveScanScaleSettings GMRating { get; }

        public WaveScanScaleSettings IsuzuGDValue { get; }

        public WaveScanScaleSettings NissanNID2 { get; }

        public WaveScanScaleSettings Tension { get; }

        public WaveScanScaleSettings TensionMB { get; }

        public WaveScanScaleSettings TensionGM { get; }

        public WaveScanScaleSettings TensionP { get; }

        public WaveScanScaleSettings FiatAppearanceMatrix { get; }

        public WaveScanScaleSettings FiatAccuracy { get; }

        public WaveScanScaleSettings Note1m { get; }

        public WaveScanScaleSettings Note3m { get; }

        public WaveScanScaleSettings SBI { get; }

        public WaveScanScaleSettings PAQ { get; }

        public WaveScanScaleSettings BRATAVIK { get; }

        public WaveScanScaleSettings FGD { get; }

        public WaveScanScaleSettings Wcd { get; }

        /// <summary>
        /// W1 through MT are created only when isWaveScanTSettings is true; otherwise they are
        /// null.
        /// </summary>
        public WaveScanScaleSettings W1 { get; }

        public WaveScanScaleSettings W2 { get; }

        public WaveScanScaleSettings W3 { get; }

        public WaveScanScaleSettings W4 { get; }

        public WaveScanScaleSettings F { get; }

        public WaveScanScaleSettings G { get; }

        public WaveScanScaleSettings MH { get; }

        public WaveScanScaleSettings MT { get; }

        public WaveScanScaleSettings PT { get; }

        public WaveScanScaleSettings PTW { get; }

        public WaveScanScaleSettings MxW { get; }

        public WaveScanScaleSettings MxA { get; }

        public WaveScanScaleSettings XW2 { get; }

        public WaveScanScaleSettings XA2 { get; }

        /// <summary>
        /// CountMeasure, ScanLength, the statistic displays, SMC and PlausibilityControl exist only
        /// in the standard set and are null in T mode.
        /// </summary>
        public InheritancePropertyInt32 CountMeasure { get; }

        public InheritancePropertyInt32 ScanLength { get; }

        public InheritancePropertyEnum StatisticDisplay1 { get; }

        public InheritancePropertyEnum StatisticDisplay2 { get; }

        public InheritancePropertyEnum StatisticDisplay3 { get; }

        public InheritancePropertyBool SMC { get; }

        public InheritancePropertyBool PlausibilityControl { get; }
        #endregion Public Properties
        #region Construtor

        /// <summary>
        /// isWaveScanTSettings chooses which branch builds the children. withTolerances goes only
        /// to the base constructor.
        /// </summary>
        public WaveScanSettings(InheritanceFascadeRoot root, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection, bool withTolerances, bool isWaveScanTSettings)
            : base(root, parent, propertyCollection, withTolerances)
        {
            if (!isWaveScanTSettings)
            {
                // CountMeasure gets 3, 1 and 20 as its numeric arguments, while ScanLength gets
                // only 10.
                CountMeasure = AddProp(new InheritancePropertyInt32(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardWaveScanCountMeasure), 3, 1, 20));
                ScanLength = AddProp(new InheritancePropertyInt32(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardScanLength), 10));
                SMC = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardWaveScanSMC), false));
                // The first statistic display defaults to Average; the two additional displays
                // default to Off.
                StatisticDisplay1 = AddProp(new InheritancePropertyEnum(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardWaveScanStatisticDisplay), StatisticEnum.Instance, StatisticEnum.Average));
                StatisticDisplay2 = AddProp(new InheritancePropertyEnum(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardWaveScanAdditionalStatisticDisplay2), StatisticEnum.Instance, StatisticEnum.Off));
                StatisticDisplay3 = AddProp(new InheritancePropertyEnum(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardWaveScanAdditionalStatisticDisplay3), StatisticEnum.Instance, StatisticEnum.Off));
                PlausibilityControl = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedPlausibilityControl), true));

                // Each scale child is given this instance as its parent and is registered through
                // Add.
                Longwave = Add(new WaveScanScaleLongwaveSettings(this));
                Shortwave = Add(new WaveScanScaleShortwaveSettings(this));
                Balance = Add(new WaveScanScaleBalanceSettings(this));
                Dorigon = Add(new WaveScanScaleDorigonSettings(this));
                DorigonLORVENEX = Add(new WaveScanScaleDorigonLORVENEXSettings(this));
                Dullness = Add(new WaveScanScaleDullnessSettings(this));
                Wa = Add(new WaveScanScaleWaSettings(this));
                Wb = Add(new WaveScanScaleWbSettings(this));
                Wc = Add(new WaveScanScaleWcSettings(this));
                Wd = Add(new WaveScanScaleWdSettings(this));
                We = Add(new WaveScanScaleWeSettings(this));
                Note1m = Add(new WaveScanScaleIXVIVANNote1mSettings(this));
                Note3m = Add(new WaveScanScaleIXVIVANNote3mSettings(this));
                SBI = Add(new WaveScanScaleSBISettings(this));
                Wcd = Add(new WaveScanScaleWcdSettings(this));
                GMDOI = Add(new WaveScanScaleGMDOISettings(this));
                GMRating = Add(new WaveScanScaleGMRatingSettings(this));
                ChryslerGlossDCA = Add(new WaveScanScaleChryslerGlossDCASettings(this));
                ChryslerDoriDCA = Add(new WaveScanScaleChryslerDoriDCASettings(this));
                ChryslerOrangePeelDCA = Add(new WaveScanScaleChryslerOrangePeelDCASettings(this));
                ChryslerOverAllDCA = Add(new WaveScanScaleChryslerOverAllDCASettings(this));

                FordLuster = Add(new WaveScanScaleFordLusterSettings(this));
                FordSharpness = Add(new WaveScanScaleFordSharpnessSettings(this));
                FordOrangePeel = Add(new WaveScanScaleFordOrangePeelSettings(this));
                FordComp = Add(new WaveScanScaleFordCompSettings(this));

                PAQ = Add(new WaveScanScalePAQSettings(this));
                BRATAVIK = Add(new WaveScanScaleBRATAVIKSettings(this));
                FGD = Add(new WaveScanScaleFGDSettings(this));
                IsuzuGDValue = Add(new WaveScanScaleIsuzuGDValueSettings(this));
                NissanNID2 = Add(new WaveScanScaleNissanNID2Settings(this));
                Tension = Add(new WaveScanScaleTensionSettings(this));
                TensionMB = Add(new WaveScanScaleTensionMBSettings(this));
                TensionGM = Add(new WaveScanScaleTensionGMSettings(this));
                TensionP = Add(new WaveScanScaleTensionPSettings(this));
                FiatAppearanceMatrix = Add(new WaveScanScaleFiatAppearanceMatrixSettings(this));
                FiatAccuracy = Add(new WaveScanScaleFiatAccuracySettings(this));
                PT = Add(new WaveScanScalePTSettings(this));
                PTW = Add(new WaveScanScalePTWSettings(this));
                MxW = Add(new WaveScanScaleMxWSettings(this));
                MxA = Add(new WaveScanScaleMxASettings(this));
                XW2 = Add(new WaveScanScaleXW2WSettings(this));
                XA2 = Add(new WaveScanScaleXA2Settings(this));
            }
            else
            {
                // Building W1 here is what makes W1 non-null, and OnScaleSettingsDeactivated uses
                // that to recognise T mode.
                W1 = Add(new WaveScanScaleW1Settings(this));
                W2 = Add(new WaveScanScaleW2Settings(this));
                W3 = Add(new WaveScanScaleW3Settings(this));
                W4 = Add(new WaveScanScaleW4Settings(this));
                F = Add(new WaveScanScaleFSettings(this));
                G = Add(new WaveScanScaleGSettings(this));
                MH = Add(new WaveScanScalemHSettings(this));
                MT = Add(new WaveScanScalemTSettings(this));
            }
        }
        /// <summary>
        /// After the base handling, activating any of MxW, MxA, XW2 or XA2 makes sure MxW and MxA
        /// are active. Activating XW2 or XA2 additionally makes sure both of those are active. For
        /// example, activating XA2 leads to MxW, MxA and XW2 being activated as well. In T mode
        /// these four are null, so a non-null scaleSettings matches none of them and nothing extra
        /// happens.
        /// </summary>
        internal override void OnScaleSettingsActivated(ToleranceScaleSettingsFascade scaleSettings)
        {
            base.OnScaleSettingsActivated(scaleSettings);

            if (scaleSettings == MxW || scaleSettings == MxA || scaleSettings == XW2 || scaleSettings == XA2)
            {
                // Only scales that are not already active get Activate called.
                if (!MxW.IsActive)
                {
                    MxW.Activate();
                }
                if (!MxA.IsActive)
                {
                    MxA.Activate();
                }
            }
            // This check is separate from the one above, so XW2 or XA2 triggers both blocks.
            if (scaleSettings == XW2 || scaleSettings == XA2)
            {
                if (!XW2.IsActive)
                {
                    XW2.Activate();
                }
                if (!XA2.IsActive)
                {
                    XA2.Activate();
                }
            }
        }
        /// <summary>
        /// After the base handling, a T-mode cleanup runs first, followed by the dependency rules.
        /// Deactivating MxW or MxA takes down all four linked scales. Deactivating XW2 or XA2 takes
        /// down only that pair and leaves MxW and MxA active.
        /// </summary>
        internal override void OnScaleSettingsDeactivated(ToleranceScaleSettingsFascade scaleSettings)
        {
            base.OnScaleSettingsDeactivated(scaleSettings);

            // A non-null W1 means the T set was built.
            if (W1 != null)
            {
                // If no WaveScanScaleSettings child has a current collection, this node's
                // descendants are cleared in the property collection. A child without a
                // PropertyCollection counts as having none through the null-conditional. With no
                // such children at all, All returns true and the descendants are cleared.
                if (Children.OfType<WaveScanScaleSettings>().All(c => c.PropertyCollection?.GetCurrentCollection(false) == null))
                {
                    PropertyCollection.ClearDescendantsWithCurrent(this);
                }
            }

            // MxW and MxA are required by XW2 and XA2, so losing either of them deactivates all
            // four.
            if (scaleSettings == MxW || scaleSettings == MxA)
            {
                if (MxW.IsActive)
                {
                    MxW.Deactivate();
                }
                if (MxA.IsActive)
                {
                    MxA.Deactivate();
                }
                if (XW2.IsActive)
                {
                    XW2.Deactivate();
                }
                if (XA2.IsActive)
                {
                    XA2.Deactivate();
                }
            }
            // XW2 and XA2 fall back only as a pair; MxW and MxA are left untouched.
            if (scaleSettings == XW2 || scaleSettings == XA2)
            {
                if (XW2.IsActive)
                {
                    XW2.Deactivate();
                }
                if (XA2.IsActive)
                {
                    XA2.Deactivate();
                }
            }
        }

        /// <summary>
        /// Looks up the first WaveScanScaleSettings in ScaleSettings whose DeviceScaleParameter
        /// equals scale. Within that scale it finds the first tolerance group whose Guid matches
        /// toleranceGroup.
        /// </summary>
        public InheritancePropertyScaleTolerance GetToleranceLimit(ToleranceGroup toleranceGroup, DeviceScaleParameter scale)
        {
            var wsScale = ScaleSettings.OfType<WaveScanScaleSettings>().FirstOrDefault(s => s.DeviceScaleParameter == scale);
            // No scale for the parameter gives null instead of an exception.
            if (wsScale == null)
            {
                return null;
            }

            var groupTolerance = wsScale.ToleranceGroups.FirstOrDefault(t =>  t.ToleranceGroup.Guid == toleranceGroup.Guid);
            // A scale without the requested group also yields null, through the null-conditional.
            return groupTolerance?.Tolerance;
        }
        #endregion Construtor
    }
}
